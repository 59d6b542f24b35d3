/*
 * Holds the Treemap settings as plain fields behind public properties. Each property's setter
 * stores the incoming value and then calls the inherited MarkDirty with a fixed key. ClientName
 * gives each property's camelCase wire name, while the MarkDirty key is the C# property name, so
 * "width" on the wire pairs with the key "Width". Most values are strings, doubles, ints or bools,
 * and FillBrushes and StyleMappings hold arrays. The Type getter returns a fixed tag and has no
 * backing field. No setter validates, compares or converts its input, so any assignment, in any
 * order, is stored and reaches MarkDirty.
 */
namespace Synetors.Controls.Description
{
	using System.Runtime.CompilerServices;

	/// <summary>
	/// Holds a serializable version of Treemap: one property for each entry
	/// TreemapDescriptionMetadata lists, typed as the metadata types it.
	/// </summary>
	[DontHide]
	[DontObfuscate]
	public class TreemapDescription : Description
	{
		/// <summary>
		/// Type is virtual and has only a getter, so a subclass can override the tag. It has no
		/// ClientName and no setter, so it never reaches MarkDirty. For example, new
		/// TreemapDescription().Type yields "Treemap" no matter what the other properties hold.
		/// </summary>
		public virtual string Type
		{
			get { return "Treemap"; }
		}

		/// <summary>
		/// The backing field starts with a double underscore because the public property itself
		/// already starts with one.
		/// </summary>
		private string __qualifiedName;
		/// <summary>
		/// Unlike every later property, the wire name keeps its leading underscore and matches the
		/// C# property name exactly.
		/// </summary>
		[ClientName("_qualifiedName")]
		public string _qualifiedName
		{
			get { return __qualifiedName; }
			// Every setter below follows the same two steps: store first, then call MarkDirty. If
			// MarkDirty reads the value back through the getter, it already sees the new one.
			set
			{
				__qualifiedName = value;
				// Here the MarkDirty key and the ClientName are the same string, "_qualifiedName".
				// For the later properties the key is the PascalCase property name instead.
				MarkDirty("_qualifiedName");
			}
		}

		/// <summary>
		/// Width and Height are held as strings rather than numbers, so values such as "100%" or
		/// "300px" pass through unparsed. Both stay null until a caller assigns them.
		/// </summary>
		private string _width;
		[ClientName("width")]
		public string Width
		{
			get { return _width; }
			// There is no equality check before storing. Assigning "200" twice in a row calls
			// MarkDirty("Width") twice, and assigning null calls it as well.
			set
			{
				_width = value;
				// The literal "Width" is the property name, not the ClientName "width". Renaming
				// the property leaves this literal unchanged unless it is edited alongside.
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

		private string _background;
		[ClientName("background")]
		public string Background
		{
			get { return _background; }
			set
			{
				_background = value;
				MarkDirty("Background");
			}
		}

		/// <summary>
		/// ValueMemberPath and the other member-path properties (ParentIdMemberPath,
		/// LabelMemberPath, CustomValueMemberPath, IdMemberPath, HighlightedValueMemberPath) each
		/// hold one string. Nothing here checks that the string names an existing member.
		/// </summary>
		private string _valueMemberPath;
		[ClientName("valueMemberPath")]
		public string ValueMemberPath
		{
			get { return _valueMemberPath; }
			set
			{
				_valueMemberPath = value;
				MarkDirty("ValueMemberPath");
			}
		}

		private string _rootTitle;
		[ClientName("rootTitle")]
		public string RootTitle
		{
			get { return _rootTitle; }
			set
			{
				_rootTitle = value;
				MarkDirty("RootTitle");
			}
		}

		/// <summary>
		/// BreadcrumbSequence is a single string, not an array, so any separator inside it is kept
		/// as part of the value.
		/// </summary>
		private string _breadcrumbSequence;
		[ClientName("breadcrumbSequence")]
		public string BreadcrumbSequence
		{
			get { return _breadcrumbSequence; }
			set
			{
				_breadcrumbSequence = value;
				MarkDirty("BreadcrumbSequence");
			}
		}

		private string _parentIdMemberPath;
		[ClientName("parentIdMemberPath")]
		public string ParentIdMemberPath
		{
			get { return _parentIdMemberPath; }
			set
			{
				_parentIdMemberPath = value;
				MarkDirty("ParentIdMemberPath");
			}
		}

		private string _labelMemberPath;
		[ClientName("labelMemberPath")]
		public string LabelMemberPath
		{
			get { return _labelMemberPath; }
			set
			{
				_labelMemberPath = value;
				MarkDirty("LabelMemberPath");
			}
		}

		private string _customValueMemberPath;
		[ClientName("customValueMemberPath")]
		public string CustomValueMemberPath
		{
			get { return _customValueMemberPath; }
			set
			{
				_customValueMemberPath = value;
				MarkDirty("CustomValueMemberPath");
			}
		}

		private string _idMemberPath;
		[ClientName("idMemberPath")]
		public string IdMemberPath
		{
			get { return _idMemberPath; }
			set
			{
				_idMemberPath = value;
				MarkDirty("IdMemberPath");
			}
		}

		/// <summary>
		/// DataSourceRef and HighlightedDataSourceRef hold string references rather than data
		/// objects. Whatever string arrives, including null, is stored unchanged.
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

		private string _highlightedDataSourceRef;
		[ClientName("highlightedDataSourceRef")]
		public string HighlightedDataSourceRef
		{
			get { return _highlightedDataSourceRef; }
			set
			{
				_highlightedDataSourceRef = value;
				MarkDirty("HighlightedDataSourceRef");
			}
		}

		private string _highlightedValueMemberPath;
		[ClientName("highlightedValueMemberPath")]
		public string HighlightedValueMemberPath
		{
			get { return _highlightedValueMemberPath; }
			set
			{
				_highlightedValueMemberPath = value;
				MarkDirty("HighlightedValueMemberPath");
			}
		}

		/// <summary>
		/// HighlightedValueOpacity is a double that defaults to 0.0 until assigned. The setter does
		/// not clamp, so 1.5 or -0.2 is stored exactly as given.
		/// </summary>
		private double _highlightedValueOpacity;
		[ClientName("highlightedValueOpacity")]
		public double HighlightedValueOpacity
		{
			get { return _highlightedValueOpacity; }
			set
			{
				_highlightedValueOpacity = value;
				MarkDirty("HighlightedValueOpacity");
			}
		}

		/// <summary>
		/// HighlightedValuesDisplayMode, like the other Mode, Orientation and Type settings here,
		/// is a plain string rather than an enum. Any text is accepted and stored.
		/// </summary>
		private string _highlightedValuesDisplayMode;
		[ClientName("highlightedValuesDisplayMode")]
		public string HighlightedValuesDisplayMode
		{
			get { return _highlightedValuesDisplayMode; }
			set
			{
				_highlightedValuesDisplayMode = value;
				MarkDirty("HighlightedValuesDisplayMode");
			}
		}

		/// <summary>
		/// The setter keeps the array reference itself. After d.FillBrushes = arr; arr[0] = "x";,
		/// d.FillBrushes[0] reads "x", yet MarkDirty ran only once, for the assignment, because
		/// changing an element never goes through this setter.
		/// </summary>
		private string[] _fillBrushes;
		[ClientName("fillBrushes")]
		public string[] FillBrushes
		{
			get { return _fillBrushes; }
			set
			{
				_fillBrushes = value;
				MarkDirty("FillBrushes");
			}
		}

		/// <summary>
		/// StyleMappings behaves the same way. Replacing an element of the stored
		/// TreemapNodeStyleMappingDescription array, or changing a mapping inside it, does not call
		/// MarkDirty("StyleMappings"). Only assigning a new array does.
		/// </summary>
		private TreemapNodeStyleMappingDescription[] _styleMappings;
		[ClientName("styleMappings")]
		public TreemapNodeStyleMappingDescription[] StyleMappings
		{
			get { return _styleMappings; }
			set
			{
				_styleMappings = value;
				MarkDirty("StyleMappings");
			}
		}

		private string _fillScaleMode;
		[ClientName("fillScaleMode")]
		public string FillScaleMode
		{
			get { return _fillScaleMode; }
			set
			{
				_fillScaleMode = value;
				MarkDirty("FillScaleMode");
			}
		}

		/// <summary>
		/// IsFillScaleLogarithmic defaults to false and FillScaleLogarithmBase defaults to 0. The
		/// two setters are independent, so a base of 0 or 1 is stored even when the flag is true.
		/// </summary>
		private bool _isFillScaleLogarithmic;
		[ClientName("isFillScaleLogarithmic")]
		public bool IsFillScaleLogarithmic
		{
			get { return _isFillScaleLogarithmic; }
			set
			{
				_isFillScaleLogarithmic = value;
				MarkDirty("IsFillScaleLogarithmic");
			}
		}

		private int _fillScaleLogarithmBase;
		[ClientName("fillScaleLogarithmBase")]
		public int FillScaleLogarithmBase
		{
			get { return _fillScaleLogarithmBase; }
			set
			{
				_fillScaleLogarithmBase = value;
				MarkDirty("FillScaleLogarithmBase");
			}
		}

		/// <summary>
		/// FillScaleMinimumValue and FillScaleMaximumValue are set separately, and neither setter
		/// compares them. Setting minimum 10 and then maximum 5 stores both and calls MarkDirty
		/// once for each.
		/// </summary>
		private double _fillScaleMinimumValue;
		[ClientName("fillScaleMinimumValue")]
		public double FillScaleMinimumValue
		{
			get { return _fillScaleMinimumValue; }
			set
			{
				_fillScaleMinimumValue = value;
				MarkDirty("FillScaleMinimumValue");
			}
		}

		private double _fillScaleMaximumValue;
		[ClientName("fillScaleMaximumValue")]
		public double FillScaleMaximumValue
		{
			get { return _fillScaleMaximumValue; }
			set
			{
				_fillScaleMaximumValue = value;
				MarkDirty("FillScaleMaximumValue");
			}
		}

		private string _labelVerticalFitMode;
		[ClientName("labelVerticalFitMode")]
		public string LabelVerticalFitMode
		{
			get { return _labelVerticalFitMode; }
			set
			{
				_labelVerticalFitMode = value;
				MarkDirty("LabelVerticalFitMode");
			}
		}

		private string _labelHorizontalFitMode;
		[ClientName("labelHorizontalFitMode")]
		public string LabelHorizontalFitMode
		{
			get { return _labelHorizontalFitMode; }
			set
			{
				_labelHorizontalFitMode = value;
				MarkDirty("LabelHorizontalFitMode");
			}
		}

		/// <summary>
		/// Every hover, overlay and dark color variant has its own string field and its own
		/// MarkDirty key. Setting HeaderBackground therefore leaves OverlayHeaderBackground and
		/// HeaderHoverBackground untouched.
		/// </summary>
		private string _overlayHeaderHoverBackground;
		[ClientName("overlayHeaderHoverBackground")]
		public string OverlayHeaderHoverBackground
		{
			get { return _overlayHeaderHoverBackground; }
			set
			{
				_overlayHeaderHoverBackground = value;
				MarkDirty("OverlayHeaderHoverBackground");
			}
		}

		private string _headerHoverBackground;
		[ClientName("headerHoverBackground")]
		public string HeaderHoverBackground
		{
			get { return _headerHoverBackground; }
			set
			{
				_headerHoverBackground = value;
				MarkDirty("HeaderHoverBackground");
			}
		}

		private string _headerBackground;
		[ClientName("headerBackground")]
		public string HeaderBackground
		{
			get { return _headerBackground; }
			set
			{
				_headerBackground = value;
				MarkDirty("HeaderBackground");
			}
		}

		private string _overlayHeaderBackground;
		[ClientName("overlayHeaderBackground")]
		public string OverlayHeaderBackground
		{
			get { return _overlayHeaderBackground; }
			set
			{
				_overlayHeaderBackground = value;
				MarkDirty("OverlayHeaderBackground");
			}
		}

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
		/// Each text color comes in a plain and a Dark form, kept apart, so a caller setting only
		/// TextColor leaves DarkTextColor at null.
		/// </summary>
		private string _headerDarkTextColor;
		[ClientName("headerDarkTextColor")]
		public string HeaderDarkTextColor
		{
			get { return _headerDarkTextColor; }
			set
			{
				_headerDarkTextColor = value;
				MarkDirty("HeaderDarkTextColor");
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

		private string _darkTextColor;
		[ClientName("darkTextColor")]
		public string DarkTextColor
		{
			get { return _darkTextColor; }
			set
			{
				_darkTextColor = value;
				MarkDirty("DarkTextColor");
			}
		}

		private string _headerHoverTextColor;
		[ClientName("headerHoverTextColor")]
		public string HeaderHoverTextColor
		{
			get { return _headerHoverTextColor; }
			set
			{
				_headerHoverTextColor = value;
				MarkDirty("HeaderHoverTextColor");
			}
		}

		private string _headerHoverDarkTextColor;
		[ClientName("headerHoverDarkTextColor")]
		public string HeaderHoverDarkTextColor
		{
			get { return _headerHoverDarkTextColor; }
			set
			{
				_headerHoverDarkTextColor = value;
				MarkDirty("HeaderHoverDarkTextColor");
			}
		}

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

		/// <summary>
		/// FontSize is a double that defaults to 0.0. The font family, style and weight beside it
		/// are strings and default to null.
		/// </summary>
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

		private string _headerFontFamily;
		[ClientName("headerFontFamily")]
		public string HeaderFontFamily
		{
			get { return _headerFontFamily; }
			set
			{
				_headerFontFamily = value;
				MarkDirty("HeaderFontFamily");
			}
		}

		/// <summary>
		/// HeaderFontSize and the other Header font settings are separate fields from the node font
		/// settings above. Changing FontSize does not change HeaderFontSize.
		/// </summary>
		private double _headerFontSize;
		[ClientName("headerFontSize")]
		public double HeaderFontSize
		{
			get { return _headerFontSize; }
			set
			{
				_headerFontSize = value;
				MarkDirty("HeaderFontSize");
			}
		}

		private string _headerFontStyle;
		[ClientName("headerFontStyle")]
		public string HeaderFontStyle
		{
			get { return _headerFontStyle; }
			set
			{
				_headerFontStyle = value;
				MarkDirty("HeaderFontStyle");
			}
		}

		private string _headerFontWeight;
		[ClientName("headerFontWeight")]
		public string HeaderFontWeight
		{
			get { return _headerFontWeight; }
			set
			{
				_headerFontWeight = value;
				MarkDirty("HeaderFontWeight");
			}
		}

		private string _headerDisplayMode;
		[ClientName("headerDisplayMode")]
		public string HeaderDisplayMode
		{
			get { return _headerDisplayMode; }
			set
			{
				_headerDisplayMode = value;
				MarkDirty("HeaderDisplayMode");
			}
		}

		/// <summary>
		/// Each side of a margin or padding box is its own double with its own key. Setting all
		/// four header label margins to 4 makes four MarkDirty calls: HeaderLabelLeftMargin,
		/// HeaderLabelTopMargin, HeaderLabelRightMargin and HeaderLabelBottomMargin.
		/// </summary>
		private double _headerLabelLeftMargin;
		[ClientName("headerLabelLeftMargin")]
		public double HeaderLabelLeftMargin
		{
			get { return _headerLabelLeftMargin; }
			set
			{
				_headerLabelLeftMargin = value;
				MarkDirty("HeaderLabelLeftMargin");
			}
		}

		private double _headerLabelTopMargin;
		[ClientName("headerLabelTopMargin")]
		public double HeaderLabelTopMargin
		{
			get { return _headerLabelTopMargin; }
			set
			{
				_headerLabelTopMargin = value;
				MarkDirty("HeaderLabelTopMargin");
			}
		}

		private double _headerLabelRightMargin;
		[ClientName("headerLabelRightMargin")]
		public double HeaderLabelRightMargin
		{
			get { return _headerLabelRightMargin; }
			set
			{
				_headerLabelRightMargin = value;
				MarkDirty("HeaderLabelRightMargin");
			}
		}

		private double _headerLabelBottomMargin;
		[ClientName("headerLabelBottomMargin")]
		public double HeaderLabelBottomMargin
		{
			get { return _headerLabelBottomMargin; }
			set
			{
				_headerLabelBottomMargin = value;
				MarkDirty("HeaderLabelBottomMargin");
			}
		}

		/// <summary>
		/// The overlay header margins form a second set of four sides, independent of the header
		/// label margins above. Each defaults to 0.0.
		/// </summary>
		private double _overlayHeaderLabelLeftMargin;
		[ClientName("overlayHeaderLabelLeftMargin")]
		public double OverlayHeaderLabelLeftMargin
		{
			get { return _overlayHeaderLabelLeftMargin; }
			set
			{
				_overlayHeaderLabelLeftMargin = value;
				MarkDirty("OverlayHeaderLabelLeftMargin");
			}
		}

		private double _overlayHeaderLabelTopMargin;
		[ClientName("overlayHeaderLabelTopMargin")]
		public double OverlayHeaderLabelTopMargin
		{
			get { return _overlayHeaderLabelTopMargin; }
			set
			{
				_overlayHeaderLabelTopMargin = value;
				MarkDirty("OverlayHeaderLabelTopMargin");
			}
		}

		private double _overlayHeaderLabelRightMargin;
		[ClientName("overlayHeaderLabelRightMargin")]
		public double OverlayHeaderLabelRightMargin
		{
			get { return _overlayHeaderLabelRightMargin; }
			set
			{
				_overlayHeaderLabelRightMargin = value;
				MarkDirty("OverlayHeaderLabelRightMargin");
			}
		}

		private double _overlayHeaderLabelBottomMargin;
		[ClientName("overlayHeaderLabelBottomMargin")]
		public double OverlayHeaderLabelBottomMargin
		{
			get { return _overlayHeaderLabelBottomMargin; }
			set
			{
				_overlayHeaderLabelBottomMargin = value;
				MarkDirty("OverlayHeaderLabelBottomMargin");
			}
		}

		/// <summary>
		/// The label margins form another set of four sides. Unassigned sides stay 0.0, so setting
		/// only LabelLeftMargin = 6 leaves the other three at 0.0.
		/// </summary>
		private double _labelLeftMargin;
		[ClientName("labelLeftMargin")]
		public double LabelLeftMargin
		{
			get { return _labelLeftMargin; }
			set
			{
				_labelLeftMargin = value;
				MarkDirty("LabelLeftMargin");
			}
		}

		private double _labelTopMargin;
		[ClientName("labelTopMargin")]
		public double LabelTopMargin
		{
			get { return _labelTopMargin; }
			set
			{
				_labelTopMargin = value;
				MarkDirty("LabelTopMargin");
			}
		}

		private double _labelRightMargin;
		[ClientName("labelRightMargin")]
		public double LabelRightMargin
		{
			get { return _labelRightMargin; }
			set
			{
				_labelRightMargin = value;
				MarkDirty("LabelRightMargin");
			}
		}

		private double _labelBottomMargin;
		[ClientName("labelBottomMargin")]
		public double LabelBottomMargin
		{
			get { return _labelBottomMargin; }
			set
			{
				_labelBottomMargin = value;
				MarkDirty("LabelBottomMargin");
			}
		}

		/// <summary>
		/// Parent node margins and the parent node paddings that follow are eight separate doubles.
		/// The setters do not reject negative values.
		/// </summary>
		private double _parentNodeLeftMargin;
		[ClientName("parentNodeLeftMargin")]
		public double ParentNodeLeftMargin
		{
			get { return _parentNodeLeftMargin; }
			set
			{
				_parentNodeLeftMargin = value;
				MarkDirty("ParentNodeLeftMargin");
			}
		}

		private double _parentNodeTopMargin;
		[ClientName("parentNodeTopMargin")]
		public double ParentNodeTopMargin
		{
			get { return _parentNodeTopMargin; }
			set
			{
				_parentNodeTopMargin = value;
				MarkDirty("ParentNodeTopMargin");
			}
		}

		private double _parentNodeRightMargin;
		[ClientName("parentNodeRightMargin")]
		public double ParentNodeRightMargin
		{
			get { return _parentNodeRightMargin; }
			set
			{
				_parentNodeRightMargin = value;
				MarkDirty("ParentNodeRightMargin");
			}
		}

		private double _parentNodeBottomMargin;
		[ClientName("parentNodeBottomMargin")]
		public double ParentNodeBottomMargin
		{
			get { return _parentNodeBottomMargin; }
			set
			{
				_parentNodeBottomMargin = value;
				MarkDirty("ParentNodeBottomMargin");
			}
		}

		private double _parentNodeLeftPadding;
		[ClientName("parentNodeLeftPadding")]
		public double ParentNodeLeftPadding
		{
			get { return _parentNodeLeftPadding; }
			set
			{
				_parentNodeLeftPadding = value;
				MarkDirty("ParentNodeLeftPadding");
			}
		}

		private double _parentNodeTopPadding;
		[ClientName("parentNodeTopPadding")]
		public double ParentNodeTopPadding
		{
			get { return _parentNodeTopPadding; }
			set
			{
				_parentNodeTopPadding = value;
				MarkDirty("ParentNodeTopPadding");
			}
		}

		private double _parentNodeRightPadding;
		[ClientName("parentNodeRightPadding")]
		public double ParentNodeRightPadding
		{
			get { return _parentNodeRightPadding; }
			set
			{
				_parentNodeRightPadding = value;
				MarkDirty("ParentNodeRightPadding");
			}
		}

		private double _parentNodeBottomPadding;
		[ClientName("parentNodeBottomPadding")]
		public double ParentNodeBottomPadding
		{
			get { return _parentNodeBottomPadding; }
			set
			{
				_parentNodeBottomPadding = value;
				MarkDirty("ParentNodeBottomPadding");
			}
		}

		/// <summary>
		/// The label alignments are strings, one per axis, and each is set and keyed independently.
		/// </summary>
		private string _labelHorizontalAlignment;
		[ClientName("labelHorizontalAlignment")]
		public string LabelHorizontalAlignment
		{
			get { return _labelHorizontalAlignment; }
			set
			{
				_labelHorizontalAlignment = value;
				MarkDirty("LabelHorizontalAlignment");
			}
		}

		private string _labelVerticalAlignment;
		[ClientName("labelVerticalAlignment")]
		public string LabelVerticalAlignment
		{
			get { return _labelVerticalAlignment; }
			set
			{
				_labelVerticalAlignment = value;
				MarkDirty("LabelVerticalAlignment");
			}
		}

		/// <summary>
		/// HeaderHeight is a double that defaults to 0.0 until assigned. The setter stores it
		/// without a range check.
		/// </summary>
		private double _headerHeight;
		[ClientName("headerHeight")]
		public double HeaderHeight
		{
			get { return _headerHeight; }
			set
			{
				_headerHeight = value;
				MarkDirty("HeaderHeight");
			}
		}

		private string _outline;
		[ClientName("outline")]
		public string Outline
		{
			get { return _outline; }
			set
			{
				_outline = value;
				MarkDirty("Outline");
			}
		}

		/// <summary>
		/// StrokeThickness is a double, while the Outline above it is a string. Each is stored and
		/// keyed on its own.
		/// </summary>
		private double _strokeThickness;
		[ClientName("strokeThickness")]
		public double StrokeThickness
		{
			get { return _strokeThickness; }
			set
			{
				_strokeThickness = value;
				MarkDirty("StrokeThickness");
			}
		}

		/// <summary>
		/// NodeOpacity is stored unclamped, like HighlightedValueOpacity and
		/// HighlightingFadeOpacity.
		/// </summary>
		private double _nodeOpacity;
		[ClientName("nodeOpacity")]
		public double NodeOpacity
		{
			get { return _nodeOpacity; }
			set
			{
				_nodeOpacity = value;
				MarkDirty("NodeOpacity");
			}
		}

		private string _layoutOrientation;
		[ClientName("layoutOrientation")]
		public string LayoutOrientation
		{
			get { return _layoutOrientation; }
			set
			{
				_layoutOrientation = value;
				MarkDirty("LayoutOrientation");
			}
		}

		private string _layoutType;
		[ClientName("layoutType")]
		public string LayoutType
		{
			get { return _layoutType; }
			set
			{
				_layoutType = value;
				MarkDirty("LayoutType");
			}
		}

		/// <summary>
		/// MinimumDisplaySize is a double with no lower bound enforced, so 0.0 or negative values
		/// are kept.
		/// </summary>
		private double _minimumDisplaySize;
		[ClientName("minimumDisplaySize")]
		public double MinimumDisplaySize
		{
			get { return _minimumDisplaySize; }
			set
			{
				_minimumDisplaySize = value;
				MarkDirty("MinimumDisplaySize");
			}
		}

		/// <summary>
		/// TransitionDuration is an int, so a fractional value needs an explicit cast before
		/// assignment. (int)250.7 truncates to 250, and that is the value stored.
		/// </summary>
		private int _transitionDuration;
		[ClientName("transitionDuration")]
		public int TransitionDuration
		{
			get { return _transitionDuration; }
			set
			{
				_transitionDuration = value;
				MarkDirty("TransitionDuration");
			}
		}

		/// <summary>
		/// PixelScalingRatio and ActualPixelScalingRatio are separate fields, each with a public
		/// setter. Nothing in this class derives one from the other.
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
		/// The interaction scaling ratios repeat the same pairing. InteractionPixelScalingRatio and
		/// ActualInteractionPixelScalingRatio are stored and keyed independently.
		/// </summary>
		private double _interactionPixelScalingRatio;
		[ClientName("interactionPixelScalingRatio")]
		public double InteractionPixelScalingRatio
		{
			get { return _interactionPixelScalingRatio; }
			set
			{
				_interactionPixelScalingRatio = value;
				MarkDirty("InteractionPixelScalingRatio");
			}
		}

		private double _actualInteractionPixelScalingRatio;
		[ClientName("actualInteractionPixelScalingRatio")]
		public double ActualInteractionPixelScalingRatio
		{
			get { return _actualInteractionPixelScalingRatio; }
			set
			{
				_actualInteractionPixelScalingRatio = value;
				MarkDirty("ActualInteractionPixelScalingRatio");
			}
		}

		/// <summary>
		/// HighlightingTransitionDuration is an int like TransitionDuration, and the two are
		/// independent. Setting one leaves the other at its current value.
		/// </summary>
		private int _highlightingTransitionDuration;
		[ClientName("highlightingTransitionDuration")]
		public int HighlightingTransitionDuration
		{
			get { return _highlightingTransitionDuration; }
			set
			{
				_highlightingTransitionDuration = value;
				MarkDirty("HighlightingTransitionDuration");
			}
		}

		private string _highlightingMode;
		[ClientName("highlightingMode")]
		public string HighlightingMode
		{
			get { return _highlightingMode; }
			set
			{
				_highlightingMode = value;
				MarkDirty("HighlightingMode");
			}
		}

		/// <summary>
		/// ActualHighlightingMode sits beside HighlightingMode in the same way, and either can be
		/// set without affecting the other.
		/// </summary>
		private string _actualHighlightingMode;
		[ClientName("actualHighlightingMode")]
		public string ActualHighlightingMode
		{
			get { return _actualHighlightingMode; }
			set
			{
				_actualHighlightingMode = value;
				MarkDirty("ActualHighlightingMode");
			}
		}

		private double _highlightingFadeOpacity;
		[ClientName("highlightingFadeOpacity")]
		public double HighlightingFadeOpacity
		{
			get { return _highlightingFadeOpacity; }
			set
			{
				_highlightingFadeOpacity = value;
				MarkDirty("HighlightingFadeOpacity");
			}
		}

		/// <summary>
		/// FocusItemRef holds a string reference rather than an item object, and it is stored as
		/// given.
		/// </summary>
		private string _focusItemRef;
		[ClientName("focusItemRef")]
		public string FocusItemRef
		{
			get { return _focusItemRef; }
			set
			{
				_focusItemRef = value;
				MarkDirty("FocusItemRef");
			}
		}

		/// <summary>
		/// NodeStylingRef carries NativeProperty in addition to ClientName, and so do the six Ref
		/// properties after it. Their setters otherwise follow the same store-then-MarkDirty steps
		/// as every other property.
		/// </summary>
		private string _nodeStylingRef;
		[NativeProperty]
		[ClientName("nodeStylingRef")]
		public string NodeStylingRef
		{
			get { return _nodeStylingRef; }
			set
			{
				_nodeStylingRef = value;
				MarkDirty("NodeStylingRef");
			}
		}

		/// <summary>
		/// NodeRenderStylingRef is kept apart from NodeStylingRef, with its own field and its own
		/// key.
		/// </summary>
		private string _nodeRenderStylingRef;
		[NativeProperty]
		[ClientName("nodeRenderStylingRef")]
		public string NodeRenderStylingRef
		{
			get { return _nodeRenderStylingRef; }
			set
			{
				_nodeRenderStylingRef = value;
				MarkDirty("NodeRenderStylingRef");
			}
		}

		/// <summary>
		/// The five pointer Ref properties (Over, Enter, Leave, Pressed, Released) each hold one
		/// string. Setting one does not touch the others.
		/// </summary>
		private string _nodePointerOverRef;
		[NativeProperty]
		[ClientName("nodePointerOverRef")]
		public string NodePointerOverRef
		{
			get { return _nodePointerOverRef; }
			set
			{
				_nodePointerOverRef = value;
				MarkDirty("NodePointerOverRef");
			}
		}

		private string _nodePointerEnterRef;
		[NativeProperty]
		[ClientName("nodePointerEnterRef")]
		public string NodePointerEnterRef
		{
			get { return _nodePointerEnterRef; }
			set
			{
				_nodePointerEnterRef = value;
				MarkDirty("NodePointerEnterRef");
			}
		}

		private string _nodePointerLeaveRef;
		[NativeProperty]
		[ClientName("nodePointerLeaveRef")]
		public string NodePointerLeaveRef
		{
			get { return _nodePointerLeaveRef; }
			set
			{
				_nodePointerLeaveRef = value;
				MarkDirty("NodePointerLeaveRef");
			}
		}

		/// <summary>
		/// NodePointerPressedRef and NodePointerReleasedRef are separate, so assigning only one
		/// leaves the other null.
		/// </summary>
		private string _nodePointerPressedRef;
		[NativeProperty]
		[ClientName("nodePointerPressedRef")]
		public string NodePointerPressedRef
		{
			get { return _nodePointerPressedRef; }
			set
			{
				_nodePointerPressedRef = value;
				MarkDirty("NodePointerPressedRef");
			}
		}

		private string _nodePointerReleasedRef;
		[NativeProperty]
		[ClientName("nodePointerReleasedRef")]
		public string NodePointerReleasedRef
		{
			get { return _nodePointerReleasedRef; }
			set
			{
				// Like every setter in this class, this one stores before it calls MarkDirty. The
				// last property keyed is "NodePointerReleasedRef", the PascalCase name, not the
				// ClientName.
				_nodePointerReleasedRef = value;
				MarkDirty("NodePointerReleasedRef");
			}
		}
	}
}
