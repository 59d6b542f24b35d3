/*
 * Models an input group's settings as a plain property bag. It holds a fixed type tag, display,
 * density and theme strings, four expand/hover/focus flags, an id, a disabled flag and an array of
 * item descriptions. It also holds 25 styling values for each of six sets: unprefixed, Actual,
 * LineType, BoxType, BorderType and SearchType. Every settable property has the same shape: a
 * private backing field, a ClientName attribute with the camelCase name, a getter that returns the
 * field, and a setter that stores the value and then passes the PascalCase name to the inherited
 * MarkDirty. No property reads, derives or checks another, so callers may set them in any order.
 */
namespace Synetors.Controls.Description
{
	using System.Runtime.CompilerServices;

	/// <summary>
	/// Holds a serializable version of InputGroup: one property for each entry
	/// InputGroupDescriptionMetadata lists, typed as the metadata types it.
	/// </summary>
	[DontHide]
	[DontObfuscate]
	public class InputGroupDescription : Description
	{
		/// <summary>
		/// Read-only tag that always returns the literal "InputGroup" unless a subclass overrides
		/// it, since the property is virtual. It has no backing field, no setter and no ClientName
		/// attribute, unlike every other property here. For the same reason it never reaches
		/// MarkDirty, so nothing in this class records a change to it.
		/// </summary>
		public virtual string Type
		{
			get { return "InputGroup"; }
		}

		/// <summary>
		/// Backing fields start at the language defaults until a setter runs: null for strings, 0.0
		/// for doubles, false for bools and null for the Inputs array. A freshly built description
		/// therefore reads DisplayType as null, not as an empty string.
		/// </summary>
		private string _displayType;
		/// <summary>
		/// The ClientName string is the property name with its first letter lower-cased, here
		/// "displayType" for DisplayType. Each property in the class keeps this pairing. If a
		/// property is renamed, both this string and the literal passed to MarkDirty must change
		/// with it, because the compiler checks neither against the property name.
		/// </summary>
		[ClientName("displayType")]
		public string DisplayType
		{
			get { return _displayType; }
			// The setter stores whatever it is given: null, an empty string or any text. It does
			// not compare against the old value, so assigning the same string twice still calls
			// MarkDirty both times.
			set
			{
				// The field is written before MarkDirty runs. Any code that reads DisplayType
				// during or after that call therefore sees the new value rather than the old one.
				_displayType = value;
				// MarkDirty receives the PascalCase property name ("DisplayType"), not the
				// camelCase ClientName ("displayType"). A caller matching on these names must use
				// the PascalCase form.
				MarkDirty("DisplayType");
			}
		}

		/// <summary>
		/// Density and ActualDensity are separate strings with separate fields. Setting one does
		/// not touch the other, and nothing in this class copies a value between them.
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

		/// <summary>
		/// Begins the Actual-prefixed values. Each has an unprefixed counterpart with the same
		/// suffix, for example ActualDensity and Density, or ActualBorderWidth and BorderWidth. The
		/// two are stored and marked independently, so reading the Actual one never falls back to
		/// the unprefixed one. An unset ActualBorderWidth reads 0.0 even when BorderWidth is 2.
		/// </summary>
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
		/// BaseTheme is a free-form string with no Actual counterpart and no per-set variants. It
		/// is stored exactly as given and marked dirty under "BaseTheme".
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
		/// The Actual set lists the border colour first, then the focus border colour, then the two
		/// widths. The LineType, BoxType, BorderType and SearchType sets put both widths before
		/// both colours. Declaration order has no effect on how the setters behave.
		/// </summary>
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
		/// A focus colour is held apart from the resting colour. Assigning ActualBorderColor leaves
		/// ActualFocusBorderColor null until it is set in its own right.
		/// </summary>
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

		/// <summary>
		/// Border widths are doubles stored without rounding or range checks. Assigning -1, 0.5 or
		/// double.NaN keeps that exact value, and the getter returns it unchanged.
		/// </summary>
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
		/// The focus width is independent of ActualBorderWidth. Setting ActualBorderWidth to 1 and
		/// leaving this alone keeps ActualFocusBorderWidth at 0.0.
		/// </summary>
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

		/// <summary>
		/// Each corner of the Actual set has its own double, declared in the order BottomRight,
		/// BottomLeft, TopLeft, TopRight. No shorthand sets all four. Giving every corner a radius
		/// of 4 takes four assignments and four MarkDirty calls, one per corner name.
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

		/// <summary>
		/// BottomLeft is the second of the four corner values. Changing it marks only
		/// "ActualCornerRadiusBottomLeft"; the other three corner names are left as they were.
		/// </summary>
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

		/// <summary>
		/// TopLeft sits third in the corner order. That order, BottomRight, BottomLeft, TopLeft,
		/// TopRight, repeats in every set, so a maintainer adding a set should keep it for
		/// consistency.
		/// </summary>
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

		/// <summary>
		/// TopRight closes the Actual corner values. It has its own backing field like the other
		/// three, so any one corner can change without the others.
		/// </summary>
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
		/// Padding is split into four doubles declared Bottom, Left, Right, Top, which is
		/// alphabetical rather than clockwise. Setting 8 on the left and 8 on the right takes two
		/// setter calls and leaves top and bottom at 0.0 unless they are set too.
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

		/// <summary>
		/// Left padding is marked under "ActualContentPaddingLeft" only. Each padding side is its
		/// own entry in MarkDirty, so a one-sided change names just one side.
		/// </summary>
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

		/// <summary>
		/// Right padding follows the same store-then-mark pattern as the other sides and accepts
		/// any double, including negative values.
		/// </summary>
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

		/// <summary>
		/// Top padding is the last of the four Actual padding sides.
		/// </summary>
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
		/// Three widths cover the underline: resting, ripple and hover. Each set repeats them in
		/// that order. All are plain doubles with no link between them, so a hover width smaller
		/// than the resting width is stored as given.
		/// </summary>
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
		/// The ripple width has its own field. It does not scale from or default to
		/// ActualUnderlineWidth, and reads 0.0 until it is assigned.
		/// </summary>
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

		/// <summary>
		/// Hover underline width is the third underline width and is marked under its own name.
		/// </summary>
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
		/// Four underline colours follow, in the order resting, ripple, hover, focus, each as a raw
		/// string. No colour text is parsed or normalised here, so one colour written in two
		/// spellings is stored as two different values.
		/// </summary>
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

		/// <summary>
		/// Ripple colour is separate from the resting underline colour. Leaving it unset keeps it
		/// null even when ActualUnderlineColor has a value.
		/// </summary>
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

		/// <summary>
		/// Hover underline colour is stored as given and marked under "ActualHoverUnderlineColor".
		/// </summary>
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

		/// <summary>
		/// Focus underline colour is the last of the four Actual underline colours.
		/// </summary>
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
		/// Five opacities follow, in the order resting, hover, focus, focus ripple, ripple. They
		/// are doubles with no clamping. Assigning 1.5 stores 1.5, and an unset opacity reads 0.0
		/// rather than 1.0.
		/// </summary>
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

		/// <summary>
		/// Hover opacity is independent of ActualUnderlineOpacity. Assigning 0.5 here and 1 there
		/// keeps both values as given.
		/// </summary>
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

		/// <summary>
		/// Focus opacity has its own field and its own MarkDirty name.
		/// </summary>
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
		/// Focus-ripple opacity is declared before the plain ripple opacity in every set. The two
		/// are separate doubles and are never combined here.
		/// </summary>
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
		/// Ripple opacity is the fifth and last of the Actual opacities.
		/// </summary>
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
		/// Closes the Actual set with the background colour, the twenty-fifth value in that set.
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
		/// Begins the unprefixed styling values. These use the same suffixes as the Actual set but
		/// are stored in fields of their own. One unprefixed value, FocusBorderColor, is declared
		/// much further down after the state flags. A search for the whole unprefixed set must
		/// include that later property too.
		/// </summary>
		private double _borderWidth;
		[ClientName("borderWidth")]
		public double BorderWidth
		{
			get { return _borderWidth; }
			set
			{
				_borderWidth = value;
				MarkDirty("BorderWidth");
			}
		}

		/// <summary>
		/// FocusBorderWidth pairs with BorderWidth but is never derived from it. Both read 0.0
		/// until set.
		/// </summary>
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

		/// <summary>
		/// Only the resting border colour sits in this group; its focus counterpart is further down
		/// the class.
		/// </summary>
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

		/// <summary>
		/// The unprefixed corner radii keep the same BottomRight, BottomLeft, TopLeft, TopRight
		/// order. A value here does not flow into ActualCornerRadiusBottomRight; each must be
		/// assigned separately.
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
		/// Unprefixed padding sides, in the same Bottom, Left, Right, Top order as the Actual set.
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
		/// The unprefixed underline widths repeat the resting, ripple, hover order.
		/// </summary>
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

		/// <summary>
		/// The unprefixed underline colours follow the same resting, ripple, hover, focus order and
		/// are raw strings.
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

		/// <summary>
		/// The unprefixed opacities repeat the five-value order. As elsewhere, values outside 0 to
		/// 1 are stored without change.
		/// </summary>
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

		/// <summary>
		/// Ends the contiguous unprefixed run with BackgroundColor, which is separate from
		/// ActualBackgroundColor.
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
		/// Begins the LineType set: 25 values whose suffixes match the other sets one for one. With
		/// DisplayType set to any value, these fields keep whatever they hold, because no property
		/// here reads DisplayType to choose among the sets.
		/// </summary>
		private double _lineTypeBorderWidth;
		[ClientName("lineTypeBorderWidth")]
		public double LineTypeBorderWidth
		{
			get { return _lineTypeBorderWidth; }
			set
			{
				_lineTypeBorderWidth = value;
				MarkDirty("LineTypeBorderWidth");
			}
		}

		private double _lineTypeFocusBorderWidth;
		[ClientName("lineTypeFocusBorderWidth")]
		public double LineTypeFocusBorderWidth
		{
			get { return _lineTypeFocusBorderWidth; }
			set
			{
				_lineTypeFocusBorderWidth = value;
				MarkDirty("LineTypeFocusBorderWidth");
			}
		}

		/// <summary>
		/// In each prefixed set the focus border colour is declared before the resting border
		/// colour. This is the reverse of the Actual set, and it does not change behaviour.
		/// </summary>
		private string _lineTypeFocusBorderColor;
		[ClientName("lineTypeFocusBorderColor")]
		public string LineTypeFocusBorderColor
		{
			get { return _lineTypeFocusBorderColor; }
			set
			{
				_lineTypeFocusBorderColor = value;
				MarkDirty("LineTypeFocusBorderColor");
			}
		}

		private string _lineTypeBorderColor;
		[ClientName("lineTypeBorderColor")]
		public string LineTypeBorderColor
		{
			get { return _lineTypeBorderColor; }
			set
			{
				_lineTypeBorderColor = value;
				MarkDirty("LineTypeBorderColor");
			}
		}

		/// <summary>
		/// LineType corner radii, in the shared BottomRight, BottomLeft, TopLeft, TopRight order.
		/// </summary>
		private double _lineTypeCornerRadiusBottomRight;
		[ClientName("lineTypeCornerRadiusBottomRight")]
		public double LineTypeCornerRadiusBottomRight
		{
			get { return _lineTypeCornerRadiusBottomRight; }
			set
			{
				_lineTypeCornerRadiusBottomRight = value;
				MarkDirty("LineTypeCornerRadiusBottomRight");
			}
		}

		private double _lineTypeCornerRadiusBottomLeft;
		[ClientName("lineTypeCornerRadiusBottomLeft")]
		public double LineTypeCornerRadiusBottomLeft
		{
			get { return _lineTypeCornerRadiusBottomLeft; }
			set
			{
				_lineTypeCornerRadiusBottomLeft = value;
				MarkDirty("LineTypeCornerRadiusBottomLeft");
			}
		}

		private double _lineTypeCornerRadiusTopLeft;
		[ClientName("lineTypeCornerRadiusTopLeft")]
		public double LineTypeCornerRadiusTopLeft
		{
			get { return _lineTypeCornerRadiusTopLeft; }
			set
			{
				_lineTypeCornerRadiusTopLeft = value;
				MarkDirty("LineTypeCornerRadiusTopLeft");
			}
		}

		private double _lineTypeCornerRadiusTopRight;
		[ClientName("lineTypeCornerRadiusTopRight")]
		public double LineTypeCornerRadiusTopRight
		{
			get { return _lineTypeCornerRadiusTopRight; }
			set
			{
				_lineTypeCornerRadiusTopRight = value;
				MarkDirty("LineTypeCornerRadiusTopRight");
			}
		}

		/// <summary>
		/// LineType padding sides, in the shared Bottom, Left, Right, Top order.
		/// </summary>
		private double _lineTypeContentPaddingBottom;
		[ClientName("lineTypeContentPaddingBottom")]
		public double LineTypeContentPaddingBottom
		{
			get { return _lineTypeContentPaddingBottom; }
			set
			{
				_lineTypeContentPaddingBottom = value;
				MarkDirty("LineTypeContentPaddingBottom");
			}
		}

		private double _lineTypeContentPaddingLeft;
		[ClientName("lineTypeContentPaddingLeft")]
		public double LineTypeContentPaddingLeft
		{
			get { return _lineTypeContentPaddingLeft; }
			set
			{
				_lineTypeContentPaddingLeft = value;
				MarkDirty("LineTypeContentPaddingLeft");
			}
		}

		private double _lineTypeContentPaddingRight;
		[ClientName("lineTypeContentPaddingRight")]
		public double LineTypeContentPaddingRight
		{
			get { return _lineTypeContentPaddingRight; }
			set
			{
				_lineTypeContentPaddingRight = value;
				MarkDirty("LineTypeContentPaddingRight");
			}
		}

		private double _lineTypeContentPaddingTop;
		[ClientName("lineTypeContentPaddingTop")]
		public double LineTypeContentPaddingTop
		{
			get { return _lineTypeContentPaddingTop; }
			set
			{
				_lineTypeContentPaddingTop = value;
				MarkDirty("LineTypeContentPaddingTop");
			}
		}

		/// <summary>
		/// LineType underline widths: resting, ripple, hover.
		/// </summary>
		private double _lineTypeUnderlineWidth;
		[ClientName("lineTypeUnderlineWidth")]
		public double LineTypeUnderlineWidth
		{
			get { return _lineTypeUnderlineWidth; }
			set
			{
				_lineTypeUnderlineWidth = value;
				MarkDirty("LineTypeUnderlineWidth");
			}
		}

		private double _lineTypeUnderlineRippleWidth;
		[ClientName("lineTypeUnderlineRippleWidth")]
		public double LineTypeUnderlineRippleWidth
		{
			get { return _lineTypeUnderlineRippleWidth; }
			set
			{
				_lineTypeUnderlineRippleWidth = value;
				MarkDirty("LineTypeUnderlineRippleWidth");
			}
		}

		private double _lineTypeHoverUnderlineWidth;
		[ClientName("lineTypeHoverUnderlineWidth")]
		public double LineTypeHoverUnderlineWidth
		{
			get { return _lineTypeHoverUnderlineWidth; }
			set
			{
				_lineTypeHoverUnderlineWidth = value;
				MarkDirty("LineTypeHoverUnderlineWidth");
			}
		}

		/// <summary>
		/// LineType underline colours: resting, ripple, hover, focus.
		/// </summary>
		private string _lineTypeUnderlineColor;
		[ClientName("lineTypeUnderlineColor")]
		public string LineTypeUnderlineColor
		{
			get { return _lineTypeUnderlineColor; }
			set
			{
				_lineTypeUnderlineColor = value;
				MarkDirty("LineTypeUnderlineColor");
			}
		}

		private string _lineTypeUnderlineRippleColor;
		[ClientName("lineTypeUnderlineRippleColor")]
		public string LineTypeUnderlineRippleColor
		{
			get { return _lineTypeUnderlineRippleColor; }
			set
			{
				_lineTypeUnderlineRippleColor = value;
				MarkDirty("LineTypeUnderlineRippleColor");
			}
		}

		private string _lineTypeHoverUnderlineColor;
		[ClientName("lineTypeHoverUnderlineColor")]
		public string LineTypeHoverUnderlineColor
		{
			get { return _lineTypeHoverUnderlineColor; }
			set
			{
				_lineTypeHoverUnderlineColor = value;
				MarkDirty("LineTypeHoverUnderlineColor");
			}
		}

		private string _lineTypeFocusUnderlineColor;
		[ClientName("lineTypeFocusUnderlineColor")]
		public string LineTypeFocusUnderlineColor
		{
			get { return _lineTypeFocusUnderlineColor; }
			set
			{
				_lineTypeFocusUnderlineColor = value;
				MarkDirty("LineTypeFocusUnderlineColor");
			}
		}

		/// <summary>
		/// LineType opacities. Assigning 0.5 here and reading it back returns 0.5, and MarkDirty is
		/// given "LineTypeUnderlineOpacity", not the camelCase form.
		/// </summary>
		private double _lineTypeUnderlineOpacity;
		[ClientName("lineTypeUnderlineOpacity")]
		public double LineTypeUnderlineOpacity
		{
			get { return _lineTypeUnderlineOpacity; }
			set
			{
				_lineTypeUnderlineOpacity = value;
				MarkDirty("LineTypeUnderlineOpacity");
			}
		}

		private double _lineTypeHoverUnderlineOpacity;
		[ClientName("lineTypeHoverUnderlineOpacity")]
		public double LineTypeHoverUnderlineOpacity
		{
			get { return _lineTypeHoverUnderlineOpacity; }
			set
			{
				_lineTypeHoverUnderlineOpacity = value;
				MarkDirty("LineTypeHoverUnderlineOpacity");
			}
		}

		private double _lineTypeFocusUnderlineOpacity;
		[ClientName("lineTypeFocusUnderlineOpacity")]
		public double LineTypeFocusUnderlineOpacity
		{
			get { return _lineTypeFocusUnderlineOpacity; }
			set
			{
				_lineTypeFocusUnderlineOpacity = value;
				MarkDirty("LineTypeFocusUnderlineOpacity");
			}
		}

		private double _lineTypeFocusUnderlineRippleOpacity;
		[ClientName("lineTypeFocusUnderlineRippleOpacity")]
		public double LineTypeFocusUnderlineRippleOpacity
		{
			get { return _lineTypeFocusUnderlineRippleOpacity; }
			set
			{
				_lineTypeFocusUnderlineRippleOpacity = value;
				MarkDirty("LineTypeFocusUnderlineRippleOpacity");
			}
		}

		private double _lineTypeUnderlineRippleOpacity;
		[ClientName("lineTypeUnderlineRippleOpacity")]
		public double LineTypeUnderlineRippleOpacity
		{
			get { return _lineTypeUnderlineRippleOpacity; }
			set
			{
				_lineTypeUnderlineRippleOpacity = value;
				MarkDirty("LineTypeUnderlineRippleOpacity");
			}
		}

		/// <summary>
		/// Background colour closes the LineType set.
		/// </summary>
		private string _lineTypeBackgroundColor;
		[ClientName("lineTypeBackgroundColor")]
		public string LineTypeBackgroundColor
		{
			get { return _lineTypeBackgroundColor; }
			set
			{
				_lineTypeBackgroundColor = value;
				MarkDirty("LineTypeBackgroundColor");
			}
		}

		/// <summary>
		/// Begins the BoxType set, with the same 25 suffixes and member order as LineType. A change
		/// to a BoxType value marks only the BoxType-prefixed name.
		/// </summary>
		private double _boxTypeBorderWidth;
		[ClientName("boxTypeBorderWidth")]
		public double BoxTypeBorderWidth
		{
			get { return _boxTypeBorderWidth; }
			set
			{
				_boxTypeBorderWidth = value;
				MarkDirty("BoxTypeBorderWidth");
			}
		}

		private double _boxTypeFocusBorderWidth;
		[ClientName("boxTypeFocusBorderWidth")]
		public double BoxTypeFocusBorderWidth
		{
			get { return _boxTypeFocusBorderWidth; }
			set
			{
				_boxTypeFocusBorderWidth = value;
				MarkDirty("BoxTypeFocusBorderWidth");
			}
		}

		private string _boxTypeFocusBorderColor;
		[ClientName("boxTypeFocusBorderColor")]
		public string BoxTypeFocusBorderColor
		{
			get { return _boxTypeFocusBorderColor; }
			set
			{
				_boxTypeFocusBorderColor = value;
				MarkDirty("BoxTypeFocusBorderColor");
			}
		}

		private string _boxTypeBorderColor;
		[ClientName("boxTypeBorderColor")]
		public string BoxTypeBorderColor
		{
			get { return _boxTypeBorderColor; }
			set
			{
				_boxTypeBorderColor = value;
				MarkDirty("BoxTypeBorderColor");
			}
		}

		/// <summary>
		/// BoxType corner radii, in the shared corner order.
		/// </summary>
		private double _boxTypeCornerRadiusBottomRight;
		[ClientName("boxTypeCornerRadiusBottomRight")]
		public double BoxTypeCornerRadiusBottomRight
		{
			get { return _boxTypeCornerRadiusBottomRight; }
			set
			{
				_boxTypeCornerRadiusBottomRight = value;
				MarkDirty("BoxTypeCornerRadiusBottomRight");
			}
		}

		private double _boxTypeCornerRadiusBottomLeft;
		[ClientName("boxTypeCornerRadiusBottomLeft")]
		public double BoxTypeCornerRadiusBottomLeft
		{
			get { return _boxTypeCornerRadiusBottomLeft; }
			set
			{
				_boxTypeCornerRadiusBottomLeft = value;
				MarkDirty("BoxTypeCornerRadiusBottomLeft");
			}
		}

		private double _boxTypeCornerRadiusTopLeft;
		[ClientName("boxTypeCornerRadiusTopLeft")]
		public double BoxTypeCornerRadiusTopLeft
		{
			get { return _boxTypeCornerRadiusTopLeft; }
			set
			{
				_boxTypeCornerRadiusTopLeft = value;
				MarkDirty("BoxTypeCornerRadiusTopLeft");
			}
		}

		private double _boxTypeCornerRadiusTopRight;
		[ClientName("boxTypeCornerRadiusTopRight")]
		public double BoxTypeCornerRadiusTopRight
		{
			get { return _boxTypeCornerRadiusTopRight; }
			set
			{
				_boxTypeCornerRadiusTopRight = value;
				MarkDirty("BoxTypeCornerRadiusTopRight");
			}
		}

		/// <summary>
		/// BoxType padding sides.
		/// </summary>
		private double _boxTypeContentPaddingBottom;
		[ClientName("boxTypeContentPaddingBottom")]
		public double BoxTypeContentPaddingBottom
		{
			get { return _boxTypeContentPaddingBottom; }
			set
			{
				_boxTypeContentPaddingBottom = value;
				MarkDirty("BoxTypeContentPaddingBottom");
			}
		}

		private double _boxTypeContentPaddingLeft;
		[ClientName("boxTypeContentPaddingLeft")]
		public double BoxTypeContentPaddingLeft
		{
			get { return _boxTypeContentPaddingLeft; }
			set
			{
				_boxTypeContentPaddingLeft = value;
				MarkDirty("BoxTypeContentPaddingLeft");
			}
		}

		private double _boxTypeContentPaddingRight;
		[ClientName("boxTypeContentPaddingRight")]
		public double BoxTypeContentPaddingRight
		{
			get { return _boxTypeContentPaddingRight; }
			set
			{
				_boxTypeContentPaddingRight = value;
				MarkDirty("BoxTypeContentPaddingRight");
			}
		}

		private double _boxTypeContentPaddingTop;
		[ClientName("boxTypeContentPaddingTop")]
		public double BoxTypeContentPaddingTop
		{
			get { return _boxTypeContentPaddingTop; }
			set
			{
				_boxTypeContentPaddingTop = value;
				MarkDirty("BoxTypeContentPaddingTop");
			}
		}

		/// <summary>
		/// BoxType underline widths.
		/// </summary>
		private double _boxTypeUnderlineWidth;
		[ClientName("boxTypeUnderlineWidth")]
		public double BoxTypeUnderlineWidth
		{
			get { return _boxTypeUnderlineWidth; }
			set
			{
				_boxTypeUnderlineWidth = value;
				MarkDirty("BoxTypeUnderlineWidth");
			}
		}

		private double _boxTypeUnderlineRippleWidth;
		[ClientName("boxTypeUnderlineRippleWidth")]
		public double BoxTypeUnderlineRippleWidth
		{
			get { return _boxTypeUnderlineRippleWidth; }
			set
			{
				_boxTypeUnderlineRippleWidth = value;
				MarkDirty("BoxTypeUnderlineRippleWidth");
			}
		}

		private double _boxTypeHoverUnderlineWidth;
		[ClientName("boxTypeHoverUnderlineWidth")]
		public double BoxTypeHoverUnderlineWidth
		{
			get { return _boxTypeHoverUnderlineWidth; }
			set
			{
				_boxTypeHoverUnderlineWidth = value;
				MarkDirty("BoxTypeHoverUnderlineWidth");
			}
		}

		/// <summary>
		/// BoxType underline colours.
		/// </summary>
		private string _boxTypeUnderlineColor;
		[ClientName("boxTypeUnderlineColor")]
		public string BoxTypeUnderlineColor
		{
			get { return _boxTypeUnderlineColor; }
			set
			{
				_boxTypeUnderlineColor = value;
				MarkDirty("BoxTypeUnderlineColor");
			}
		}

		private string _boxTypeUnderlineRippleColor;
		[ClientName("boxTypeUnderlineRippleColor")]
		public string BoxTypeUnderlineRippleColor
		{
			get { return _boxTypeUnderlineRippleColor; }
			set
			{
				_boxTypeUnderlineRippleColor = value;
				MarkDirty("BoxTypeUnderlineRippleColor");
			}
		}

		private string _boxTypeHoverUnderlineColor;
		[ClientName("boxTypeHoverUnderlineColor")]
		public string BoxTypeHoverUnderlineColor
		{
			get { return _boxTypeHoverUnderlineColor; }
			set
			{
				_boxTypeHoverUnderlineColor = value;
				MarkDirty("BoxTypeHoverUnderlineColor");
			}
		}

		private string _boxTypeFocusUnderlineColor;
		[ClientName("boxTypeFocusUnderlineColor")]
		public string BoxTypeFocusUnderlineColor
		{
			get { return _boxTypeFocusUnderlineColor; }
			set
			{
				_boxTypeFocusUnderlineColor = value;
				MarkDirty("BoxTypeFocusUnderlineColor");
			}
		}

		/// <summary>
		/// BoxType opacities, each unclamped.
		/// </summary>
		private double _boxTypeUnderlineOpacity;
		[ClientName("boxTypeUnderlineOpacity")]
		public double BoxTypeUnderlineOpacity
		{
			get { return _boxTypeUnderlineOpacity; }
			set
			{
				_boxTypeUnderlineOpacity = value;
				MarkDirty("BoxTypeUnderlineOpacity");
			}
		}

		private double _boxTypeHoverUnderlineOpacity;
		[ClientName("boxTypeHoverUnderlineOpacity")]
		public double BoxTypeHoverUnderlineOpacity
		{
			get { return _boxTypeHoverUnderlineOpacity; }
			set
			{
				_boxTypeHoverUnderlineOpacity = value;
				MarkDirty("BoxTypeHoverUnderlineOpacity");
			}
		}

		private double _boxTypeFocusUnderlineOpacity;
		[ClientName("boxTypeFocusUnderlineOpacity")]
		public double BoxTypeFocusUnderlineOpacity
		{
			get { return _boxTypeFocusUnderlineOpacity; }
			set
			{
				_boxTypeFocusUnderlineOpacity = value;
				MarkDirty("BoxTypeFocusUnderlineOpacity");
			}
		}

		private double _boxTypeFocusUnderlineRippleOpacity;
		[ClientName("boxTypeFocusUnderlineRippleOpacity")]
		public double BoxTypeFocusUnderlineRippleOpacity
		{
			get { return _boxTypeFocusUnderlineRippleOpacity; }
			set
			{
				_boxTypeFocusUnderlineRippleOpacity = value;
				MarkDirty("BoxTypeFocusUnderlineRippleOpacity");
			}
		}

		private double _boxTypeUnderlineRippleOpacity;
		[ClientName("boxTypeUnderlineRippleOpacity")]
		public double BoxTypeUnderlineRippleOpacity
		{
			get { return _boxTypeUnderlineRippleOpacity; }
			set
			{
				_boxTypeUnderlineRippleOpacity = value;
				MarkDirty("BoxTypeUnderlineRippleOpacity");
			}
		}

		/// <summary>
		/// Background colour closes the BoxType set.
		/// </summary>
		private string _boxTypeBackgroundColor;
		[ClientName("boxTypeBackgroundColor")]
		public string BoxTypeBackgroundColor
		{
			get { return _boxTypeBackgroundColor; }
			set
			{
				_boxTypeBackgroundColor = value;
				MarkDirty("BoxTypeBackgroundColor");
			}
		}

		/// <summary>
		/// Begins the BorderType set. The prefix contains "Border", so names such as
		/// BorderTypeBorderWidth and BorderTypeBorderColor repeat the word. BorderTypeBorderWidth
		/// is a separate value from the unprefixed BorderWidth.
		/// </summary>
		private double _borderTypeBorderWidth;
		[ClientName("borderTypeBorderWidth")]
		public double BorderTypeBorderWidth
		{
			get { return _borderTypeBorderWidth; }
			set
			{
				_borderTypeBorderWidth = value;
				MarkDirty("BorderTypeBorderWidth");
			}
		}

		private double _borderTypeFocusBorderWidth;
		[ClientName("borderTypeFocusBorderWidth")]
		public double BorderTypeFocusBorderWidth
		{
			get { return _borderTypeFocusBorderWidth; }
			set
			{
				_borderTypeFocusBorderWidth = value;
				MarkDirty("BorderTypeFocusBorderWidth");
			}
		}

		private string _borderTypeFocusBorderColor;
		[ClientName("borderTypeFocusBorderColor")]
		public string BorderTypeFocusBorderColor
		{
			get { return _borderTypeFocusBorderColor; }
			set
			{
				_borderTypeFocusBorderColor = value;
				MarkDirty("BorderTypeFocusBorderColor");
			}
		}

		private string _borderTypeBorderColor;
		[ClientName("borderTypeBorderColor")]
		public string BorderTypeBorderColor
		{
			get { return _borderTypeBorderColor; }
			set
			{
				_borderTypeBorderColor = value;
				MarkDirty("BorderTypeBorderColor");
			}
		}

		/// <summary>
		/// BorderType corner radii, in the shared order.
		/// </summary>
		private double _borderTypeCornerRadiusBottomRight;
		[ClientName("borderTypeCornerRadiusBottomRight")]
		public double BorderTypeCornerRadiusBottomRight
		{
			get { return _borderTypeCornerRadiusBottomRight; }
			set
			{
				_borderTypeCornerRadiusBottomRight = value;
				MarkDirty("BorderTypeCornerRadiusBottomRight");
			}
		}

		private double _borderTypeCornerRadiusBottomLeft;
		[ClientName("borderTypeCornerRadiusBottomLeft")]
		public double BorderTypeCornerRadiusBottomLeft
		{
			get { return _borderTypeCornerRadiusBottomLeft; }
			set
			{
				_borderTypeCornerRadiusBottomLeft = value;
				MarkDirty("BorderTypeCornerRadiusBottomLeft");
			}
		}

		private double _borderTypeCornerRadiusTopLeft;
		[ClientName("borderTypeCornerRadiusTopLeft")]
		public double BorderTypeCornerRadiusTopLeft
		{
			get { return _borderTypeCornerRadiusTopLeft; }
			set
			{
				_borderTypeCornerRadiusTopLeft = value;
				MarkDirty("BorderTypeCornerRadiusTopLeft");
			}
		}

		private double _borderTypeCornerRadiusTopRight;
		[ClientName("borderTypeCornerRadiusTopRight")]
		public double BorderTypeCornerRadiusTopRight
		{
			get { return _borderTypeCornerRadiusTopRight; }
			set
			{
				_borderTypeCornerRadiusTopRight = value;
				MarkDirty("BorderTypeCornerRadiusTopRight");
			}
		}

		/// <summary>
		/// BorderType padding sides.
		/// </summary>
		private double _borderTypeContentPaddingBottom;
		[ClientName("borderTypeContentPaddingBottom")]
		public double BorderTypeContentPaddingBottom
		{
			get { return _borderTypeContentPaddingBottom; }
			set
			{
				_borderTypeContentPaddingBottom = value;
				MarkDirty("BorderTypeContentPaddingBottom");
			}
		}

		private double _borderTypeContentPaddingLeft;
		[ClientName("borderTypeContentPaddingLeft")]
		public double BorderTypeContentPaddingLeft
		{
			get { return _borderTypeContentPaddingLeft; }
			set
			{
				_borderTypeContentPaddingLeft = value;
				MarkDirty("BorderTypeContentPaddingLeft");
			}
		}

		private double _borderTypeContentPaddingRight;
		[ClientName("borderTypeContentPaddingRight")]
		public double BorderTypeContentPaddingRight
		{
			get { return _borderTypeContentPaddingRight; }
			set
			{
				_borderTypeContentPaddingRight = value;
				MarkDirty("BorderTypeContentPaddingRight");
			}
		}

		private double _borderTypeContentPaddingTop;
		[ClientName("borderTypeContentPaddingTop")]
		public double BorderTypeContentPaddingTop
		{
			get { return _borderTypeContentPaddingTop; }
			set
			{
				_borderTypeContentPaddingTop = value;
				MarkDirty("BorderTypeContentPaddingTop");
			}
		}

		/// <summary>
		/// BorderType underline widths.
		/// </summary>
		private double _borderTypeUnderlineWidth;
		[ClientName("borderTypeUnderlineWidth")]
		public double BorderTypeUnderlineWidth
		{
			get { return _borderTypeUnderlineWidth; }
			set
			{
				_borderTypeUnderlineWidth = value;
				MarkDirty("BorderTypeUnderlineWidth");
			}
		}

		private double _borderTypeUnderlineRippleWidth;
		[ClientName("borderTypeUnderlineRippleWidth")]
		public double BorderTypeUnderlineRippleWidth
		{
			get { return _borderTypeUnderlineRippleWidth; }
			set
			{
				_borderTypeUnderlineRippleWidth = value;
				MarkDirty("BorderTypeUnderlineRippleWidth");
			}
		}

		private double _borderTypeHoverUnderlineWidth;
		[ClientName("borderTypeHoverUnderlineWidth")]
		public double BorderTypeHoverUnderlineWidth
		{
			get { return _borderTypeHoverUnderlineWidth; }
			set
			{
				_borderTypeHoverUnderlineWidth = value;
				MarkDirty("BorderTypeHoverUnderlineWidth");
			}
		}

		/// <summary>
		/// BorderType underline colours.
		/// </summary>
		private string _borderTypeUnderlineColor;
		[ClientName("borderTypeUnderlineColor")]
		public string BorderTypeUnderlineColor
		{
			get { return _borderTypeUnderlineColor; }
			set
			{
				_borderTypeUnderlineColor = value;
				MarkDirty("BorderTypeUnderlineColor");
			}
		}

		private string _borderTypeUnderlineRippleColor;
		[ClientName("borderTypeUnderlineRippleColor")]
		public string BorderTypeUnderlineRippleColor
		{
			get { return _borderTypeUnderlineRippleColor; }
			set
			{
				_borderTypeUnderlineRippleColor = value;
				MarkDirty("BorderTypeUnderlineRippleColor");
			}
		}

		private string _borderTypeHoverUnderlineColor;
		[ClientName("borderTypeHoverUnderlineColor")]
		public string BorderTypeHoverUnderlineColor
		{
			get { return _borderTypeHoverUnderlineColor; }
			set
			{
				_borderTypeHoverUnderlineColor = value;
				MarkDirty("BorderTypeHoverUnderlineColor");
			}
		}

		private string _borderTypeFocusUnderlineColor;
		[ClientName("borderTypeFocusUnderlineColor")]
		public string BorderTypeFocusUnderlineColor
		{
			get { return _borderTypeFocusUnderlineColor; }
			set
			{
				_borderTypeFocusUnderlineColor = value;
				MarkDirty("BorderTypeFocusUnderlineColor");
			}
		}

		/// <summary>
		/// BorderType opacities.
		/// </summary>
		private double _borderTypeUnderlineOpacity;
		[ClientName("borderTypeUnderlineOpacity")]
		public double BorderTypeUnderlineOpacity
		{
			get { return _borderTypeUnderlineOpacity; }
			set
			{
				_borderTypeUnderlineOpacity = value;
				MarkDirty("BorderTypeUnderlineOpacity");
			}
		}

		private double _borderTypeHoverUnderlineOpacity;
		[ClientName("borderTypeHoverUnderlineOpacity")]
		public double BorderTypeHoverUnderlineOpacity
		{
			get { return _borderTypeHoverUnderlineOpacity; }
			set
			{
				_borderTypeHoverUnderlineOpacity = value;
				MarkDirty("BorderTypeHoverUnderlineOpacity");
			}
		}

		private double _borderTypeFocusUnderlineOpacity;
		[ClientName("borderTypeFocusUnderlineOpacity")]
		public double BorderTypeFocusUnderlineOpacity
		{
			get { return _borderTypeFocusUnderlineOpacity; }
			set
			{
				_borderTypeFocusUnderlineOpacity = value;
				MarkDirty("BorderTypeFocusUnderlineOpacity");
			}
		}

		private double _borderTypeFocusUnderlineRippleOpacity;
		[ClientName("borderTypeFocusUnderlineRippleOpacity")]
		public double BorderTypeFocusUnderlineRippleOpacity
		{
			get { return _borderTypeFocusUnderlineRippleOpacity; }
			set
			{
				_borderTypeFocusUnderlineRippleOpacity = value;
				MarkDirty("BorderTypeFocusUnderlineRippleOpacity");
			}
		}

		private double _borderTypeUnderlineRippleOpacity;
		[ClientName("borderTypeUnderlineRippleOpacity")]
		public double BorderTypeUnderlineRippleOpacity
		{
			get { return _borderTypeUnderlineRippleOpacity; }
			set
			{
				_borderTypeUnderlineRippleOpacity = value;
				MarkDirty("BorderTypeUnderlineRippleOpacity");
			}
		}

		/// <summary>
		/// Background colour closes the BorderType set.
		/// </summary>
		private string _borderTypeBackgroundColor;
		[ClientName("borderTypeBackgroundColor")]
		public string BorderTypeBackgroundColor
		{
			get { return _borderTypeBackgroundColor; }
			set
			{
				_borderTypeBackgroundColor = value;
				MarkDirty("BorderTypeBackgroundColor");
			}
		}

		/// <summary>
		/// Begins the SearchType set, the last of the four prefixed sets, again with 25 values in
		/// the LineType member order.
		/// </summary>
		private double _searchTypeBorderWidth;
		[ClientName("searchTypeBorderWidth")]
		public double SearchTypeBorderWidth
		{
			get { return _searchTypeBorderWidth; }
			set
			{
				_searchTypeBorderWidth = value;
				MarkDirty("SearchTypeBorderWidth");
			}
		}

		private double _searchTypeFocusBorderWidth;
		[ClientName("searchTypeFocusBorderWidth")]
		public double SearchTypeFocusBorderWidth
		{
			get { return _searchTypeFocusBorderWidth; }
			set
			{
				_searchTypeFocusBorderWidth = value;
				MarkDirty("SearchTypeFocusBorderWidth");
			}
		}

		private string _searchTypeFocusBorderColor;
		[ClientName("searchTypeFocusBorderColor")]
		public string SearchTypeFocusBorderColor
		{
			get { return _searchTypeFocusBorderColor; }
			set
			{
				_searchTypeFocusBorderColor = value;
				MarkDirty("SearchTypeFocusBorderColor");
			}
		}

		private string _searchTypeBorderColor;
		[ClientName("searchTypeBorderColor")]
		public string SearchTypeBorderColor
		{
			get { return _searchTypeBorderColor; }
			set
			{
				_searchTypeBorderColor = value;
				MarkDirty("SearchTypeBorderColor");
			}
		}

		/// <summary>
		/// SearchType corner radii.
		/// </summary>
		private double _searchTypeCornerRadiusBottomRight;
		[ClientName("searchTypeCornerRadiusBottomRight")]
		public double SearchTypeCornerRadiusBottomRight
		{
			get { return _searchTypeCornerRadiusBottomRight; }
			set
			{
				_searchTypeCornerRadiusBottomRight = value;
				MarkDirty("SearchTypeCornerRadiusBottomRight");
			}
		}

		private double _searchTypeCornerRadiusBottomLeft;
		[ClientName("searchTypeCornerRadiusBottomLeft")]
		public double SearchTypeCornerRadiusBottomLeft
		{
			get { return _searchTypeCornerRadiusBottomLeft; }
			set
			{
				_searchTypeCornerRadiusBottomLeft = value;
				MarkDirty("SearchTypeCornerRadiusBottomLeft");
			}
		}

		private double _searchTypeCornerRadiusTopLeft;
		[ClientName("searchTypeCornerRadiusTopLeft")]
		public double SearchTypeCornerRadiusTopLeft
		{
			get { return _searchTypeCornerRadiusTopLeft; }
			set
			{
				_searchTypeCornerRadiusTopLeft = value;
				MarkDirty("SearchTypeCornerRadiusTopLeft");
			}
		}

		private double _searchTypeCornerRadiusTopRight;
		[ClientName("searchTypeCornerRadiusTopRight")]
		public double SearchTypeCornerRadiusTopRight
		{
			get { return _searchTypeCornerRadiusTopRight; }
			set
			{
				_searchTypeCornerRadiusTopRight = value;
				MarkDirty("SearchTypeCornerRadiusTopRight");
			}
		}

		/// <summary>
		/// SearchType padding sides.
		/// </summary>
		private double _searchTypeContentPaddingBottom;
		[ClientName("searchTypeContentPaddingBottom")]
		public double SearchTypeContentPaddingBottom
		{
			get { return _searchTypeContentPaddingBottom; }
			set
			{
				_searchTypeContentPaddingBottom = value;
				MarkDirty("SearchTypeContentPaddingBottom");
			}
		}

		private double _searchTypeContentPaddingLeft;
		[ClientName("searchTypeContentPaddingLeft")]
		public double SearchTypeContentPaddingLeft
		{
			get { return _searchTypeContentPaddingLeft; }
			set
			{
				_searchTypeContentPaddingLeft = value;
				MarkDirty("SearchTypeContentPaddingLeft");
			}
		}

		private double _searchTypeContentPaddingRight;
		[ClientName("searchTypeContentPaddingRight")]
		public double SearchTypeContentPaddingRight
		{
			get { return _searchTypeContentPaddingRight; }
			set
			{
				_searchTypeContentPaddingRight = value;
				MarkDirty("SearchTypeContentPaddingRight");
			}
		}

		private double _searchTypeContentPaddingTop;
		[ClientName("searchTypeContentPaddingTop")]
		public double SearchTypeContentPaddingTop
		{
			get { return _searchTypeContentPaddingTop; }
			set
			{
				_searchTypeContentPaddingTop = value;
				MarkDirty("SearchTypeContentPaddingTop");
			}
		}

		/// <summary>
		/// SearchType underline widths.
		/// </summary>
		private double _searchTypeUnderlineWidth;
		[ClientName("searchTypeUnderlineWidth")]
		public double SearchTypeUnderlineWidth
		{
			get { return _searchTypeUnderlineWidth; }
			set
			{
				_searchTypeUnderlineWidth = value;
				MarkDirty("SearchTypeUnderlineWidth");
			}
		}

		private double _searchTypeUnderlineRippleWidth;
		[ClientName("searchTypeUnderlineRippleWidth")]
		public double SearchTypeUnderlineRippleWidth
		{
			get { return _searchTypeUnderlineRippleWidth; }
			set
			{
				_searchTypeUnderlineRippleWidth = value;
				MarkDirty("SearchTypeUnderlineRippleWidth");
			}
		}

		private double _searchTypeHoverUnderlineWidth;
		[ClientName("searchTypeHoverUnderlineWidth")]
		public double SearchTypeHoverUnderlineWidth
		{
			get { return _searchTypeHoverUnderlineWidth; }
			set
			{
				_searchTypeHoverUnderlineWidth = value;
				MarkDirty("SearchTypeHoverUnderlineWidth");
			}
		}

		/// <summary>
		/// SearchType underline colours.
		/// </summary>
		private string _searchTypeUnderlineColor;
		[ClientName("searchTypeUnderlineColor")]
		public string SearchTypeUnderlineColor
		{
			get { return _searchTypeUnderlineColor; }
			set
			{
				_searchTypeUnderlineColor = value;
				MarkDirty("SearchTypeUnderlineColor");
			}
		}

		private string _searchTypeUnderlineRippleColor;
		[ClientName("searchTypeUnderlineRippleColor")]
		public string SearchTypeUnderlineRippleColor
		{
			get { return _searchTypeUnderlineRippleColor; }
			set
			{
				_searchTypeUnderlineRippleColor = value;
				MarkDirty("SearchTypeUnderlineRippleColor");
			}
		}

		private string _searchTypeHoverUnderlineColor;
		[ClientName("searchTypeHoverUnderlineColor")]
		public string SearchTypeHoverUnderlineColor
		{
			get { return _searchTypeHoverUnderlineColor; }
			set
			{
				_searchTypeHoverUnderlineColor = value;
				MarkDirty("SearchTypeHoverUnderlineColor");
			}
		}

		private string _searchTypeFocusUnderlineColor;
		[ClientName("searchTypeFocusUnderlineColor")]
		public string SearchTypeFocusUnderlineColor
		{
			get { return _searchTypeFocusUnderlineColor; }
			set
			{
				_searchTypeFocusUnderlineColor = value;
				MarkDirty("SearchTypeFocusUnderlineColor");
			}
		}

		/// <summary>
		/// SearchType opacities.
		/// </summary>
		private double _searchTypeUnderlineOpacity;
		[ClientName("searchTypeUnderlineOpacity")]
		public double SearchTypeUnderlineOpacity
		{
			get { return _searchTypeUnderlineOpacity; }
			set
			{
				_searchTypeUnderlineOpacity = value;
				MarkDirty("SearchTypeUnderlineOpacity");
			}
		}

		private double _searchTypeHoverUnderlineOpacity;
		[ClientName("searchTypeHoverUnderlineOpacity")]
		public double SearchTypeHoverUnderlineOpacity
		{
			get { return _searchTypeHoverUnderlineOpacity; }
			set
			{
				_searchTypeHoverUnderlineOpacity = value;
				MarkDirty("SearchTypeHoverUnderlineOpacity");
			}
		}

		private double _searchTypeFocusUnderlineOpacity;
		[ClientName("searchTypeFocusUnderlineOpacity")]
		public double SearchTypeFocusUnderlineOpacity
		{
			get { return _searchTypeFocusUnderlineOpacity; }
			set
			{
				_searchTypeFocusUnderlineOpacity = value;
				MarkDirty("SearchTypeFocusUnderlineOpacity");
			}
		}

		private double _searchTypeFocusUnderlineRippleOpacity;
		[ClientName("searchTypeFocusUnderlineRippleOpacity")]
		public double SearchTypeFocusUnderlineRippleOpacity
		{
			get { return _searchTypeFocusUnderlineRippleOpacity; }
			set
			{
				_searchTypeFocusUnderlineRippleOpacity = value;
				MarkDirty("SearchTypeFocusUnderlineRippleOpacity");
			}
		}

		private double _searchTypeUnderlineRippleOpacity;
		[ClientName("searchTypeUnderlineRippleOpacity")]
		public double SearchTypeUnderlineRippleOpacity
		{
			get { return _searchTypeUnderlineRippleOpacity; }
			set
			{
				_searchTypeUnderlineRippleOpacity = value;
				MarkDirty("SearchTypeUnderlineRippleOpacity");
			}
		}

		/// <summary>
		/// Background colour closes the SearchType set and the run of styling values.
		/// </summary>
		private string _searchTypeBackgroundColor;
		[ClientName("searchTypeBackgroundColor")]
		public string SearchTypeBackgroundColor
		{
			get { return _searchTypeBackgroundColor; }
			set
			{
				_searchTypeBackgroundColor = value;
				MarkDirty("SearchTypeBackgroundColor");
			}
		}

		/// <summary>
		/// State flags start false. Setting IsExpanded does not update ActualIsExpanded; the two
		/// flags are stored separately.
		/// </summary>
		private bool _isExpanded;
		[ClientName("isExpanded")]
		public bool IsExpanded
		{
			get { return _isExpanded; }
			set
			{
				_isExpanded = value;
				MarkDirty("IsExpanded");
			}
		}

		/// <summary>
		/// IsHovered is a plain flag. Assigning false when it is already false still calls
		/// MarkDirty with "IsHovered", because the setter does not compare values.
		/// </summary>
		private bool _isHovered;
		[ClientName("isHovered")]
		public bool IsHovered
		{
			get { return _isHovered; }
			set
			{
				_isHovered = value;
				MarkDirty("IsHovered");
			}
		}

		/// <summary>
		/// IsFocused is independent of IsHovered; both can be true at once, and nothing here
		/// prevents it.
		/// </summary>
		private bool _isFocused;
		[ClientName("isFocused")]
		public bool IsFocused
		{
			get { return _isFocused; }
			set
			{
				_isFocused = value;
				MarkDirty("IsFocused");
			}
		}

		/// <summary>
		/// ActualIsExpanded is the Actual counterpart of IsExpanded and is only changed through its
		/// own setter.
		/// </summary>
		private bool _actualIsExpanded;
		[ClientName("actualIsExpanded")]
		public bool ActualIsExpanded
		{
			get { return _actualIsExpanded; }
			set
			{
				_actualIsExpanded = value;
				MarkDirty("ActualIsExpanded");
			}
		}

		/// <summary>
		/// The unprefixed focus border colour, declared apart from BorderColor. It completes the
		/// unprefixed set's 25 values.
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

		/// <summary>
		/// The Id string is stored as given, with no check that it is non-null, non-empty or unique
		/// among descriptions.
		/// </summary>
		private string _id;
		[ClientName("id")]
		public string Id
		{
			get { return _id; }
			set
			{
				_id = value;
				MarkDirty("Id");
			}
		}

		/// <summary>
		/// Disabled starts false. Setting it does not change any other flag or styling value here.
		/// </summary>
		private bool _disabled;
		[ClientName("disabled")]
		public bool Disabled
		{
			get { return _disabled; }
			set
			{
				_disabled = value;
				MarkDirty("Disabled");
			}
		}

		/// <summary>
		/// Items of the group, held as an array of InputGroupItemDescription. It is null until
		/// assigned, so callers that enumerate Inputs need to handle null.
		/// </summary>
		private InputGroupItemDescription[] _inputs;
		[ClientName("inputs")]
		public InputGroupItemDescription[] Inputs
		{
			get { return _inputs; }
			// The setter keeps the caller's array reference and does not copy it. Replacing an
			// element through Inputs[0] = x, or changing an item's own properties, does not call
			// this setter, so "Inputs" is marked only when a whole array is assigned.
			set
			{
				// Assigning null or an empty array is accepted and stored as is. Both cases still
				// reach MarkDirty below.
				_inputs = value;
				// Marks "Inputs" after the new reference is in place, so a read during or after
				// MarkDirty returns the new array.
				MarkDirty("Inputs");
			}
		}
	}
}
