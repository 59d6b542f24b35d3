/*
 * Stores a flat set of Button settings as typed properties, each backed by its own private field.
 * Every setter writes the field and then calls MarkDirty with the property's own name. No setter
 * compares against the old value, so assigning the same value twice marks it twice. Every settable
 * property carries a ClientName equal to its name with the first letter lowered, and only
 * ClickedRef, GotFocusRef and LostFocusRef also carry NativeProperty. Strings start null, numbers
 * 0 and flags false until assigned.
 */
namespace Synetors.Controls.Description
{
	using System.Runtime.CompilerServices;

	/// <summary>
	/// Holds a serializable version of Button: one property for each entry
	/// ButtonDescriptionMetadata lists, typed as the metadata types it.
	/// </summary>
	[DontHide]
	[DontObfuscate]
	public class ButtonDescription : Description
	{
		/// <summary>
		/// Virtual and read-only, so a derived description can answer with a different type name.
		/// It has no backing field and no ClientName, and it never goes through MarkDirty.
		/// </summary>
		public virtual string Type
		{
			get { return "Button"; }
		}

		/// <summary>
		/// MinWidth and MinHeight are doubles starting at 0; a negative or NaN value is stored and
		/// marked without any check.
		/// </summary>
		private double _minWidth;
		[ClientName("minWidth")]
		public double MinWidth
		{
			get { return _minWidth; }
			set
			{
				// The field is written before MarkDirty is called, so code that reads MinWidth
				// during that call already sees the new value.
				_minWidth = value;
				MarkDirty("MinWidth");
			}
		}

		/// <summary>
		/// Marked under its own name, so setting both minimums makes two separate MarkDirty calls.
		/// </summary>
		private double _minHeight;
		[ClientName("minHeight")]
		public double MinHeight
		{
			get { return _minHeight; }
			set
			{
				_minHeight = value;
				MarkDirty("MinHeight");
			}
		}

		/// <summary>
		/// DisplayType is free text rather than an enum, so a misspelt value is stored and marked
		/// exactly like a valid one.
		/// </summary>
		private string _displayType;
		[ClientName("displayType")]
		public string DisplayType
		{
			get { return _displayType; }
			set
			{
				_displayType = value;
				MarkDirty("DisplayType");
			}
		}

		/// <summary>
		/// Density and ActualDensity are unrelated fields here; assigning Density leaves
		/// ActualDensity and its mark unchanged.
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
		/// Another unchecked string; reading it before any assignment gives null, not an empty
		/// string.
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
		/// No Actual property is computed in this class. Each one is an ordinary field with a
		/// public setter, assigned from outside like the rest.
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
		/// Colors throughout are plain strings kept exactly as assigned; nothing here parses,
		/// validates or normalizes them.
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
		/// The umbra, penumbra and ambient shadow colors exist only in the Actual set; no
		/// unprefixed or variant set has shadow color properties.
		/// </summary>
		private string _actualUmbraShadowColor;
		[ClientName("actualUmbraShadowColor")]
		public string ActualUmbraShadowColor
		{
			get { return _actualUmbraShadowColor; }
			set
			{
				_actualUmbraShadowColor = value;
				MarkDirty("ActualUmbraShadowColor");
			}
		}

		/// <summary>
		/// Independent of the umbra color, so setting all three shadow colors takes three
		/// assignments and produces three marks.
		/// </summary>
		private string _actualPenumbraShadowColor;
		[ClientName("actualPenumbraShadowColor")]
		public string ActualPenumbraShadowColor
		{
			get { return _actualPenumbraShadowColor; }
			set
			{
				_actualPenumbraShadowColor = value;
				MarkDirty("ActualPenumbraShadowColor");
			}
		}

		private string _actualAmbientShadowColor;
		[ClientName("actualAmbientShadowColor")]
		public string ActualAmbientShadowColor
		{
			get { return _actualAmbientShadowColor; }
			set
			{
				_actualAmbientShadowColor = value;
				MarkDirty("ActualAmbientShadowColor");
			}
		}

		/// <summary>
		/// Elevations are ints, so only whole levels are stored, and an untouched elevation reads
		/// 0.
		/// </summary>
		private int _actualRestingElevation;
		[ClientName("actualRestingElevation")]
		public int ActualRestingElevation
		{
			get { return _actualRestingElevation; }
			set
			{
				_actualRestingElevation = value;
				MarkDirty("ActualRestingElevation");
			}
		}

		/// <summary>
		/// A fractional elevation needs an explicit cast, which drops the fraction: (int)2.5 stores
		/// 2.
		/// </summary>
		private int _actualFocusElevation;
		[ClientName("actualFocusElevation")]
		public int ActualFocusElevation
		{
			get { return _actualFocusElevation; }
			set
			{
				_actualFocusElevation = value;
				MarkDirty("ActualFocusElevation");
			}
		}

		/// <summary>
		/// No range is enforced, so a negative elevation is stored as given.
		/// </summary>
		private int _actualHoverElevation;
		[ClientName("actualHoverElevation")]
		public int ActualHoverElevation
		{
			get { return _actualHoverElevation; }
			set
			{
				_actualHoverElevation = value;
				MarkDirty("ActualHoverElevation");
			}
		}

		/// <summary>
		/// Stored separately from RippleColor and the variant ripple colors; ActualDisableRipple
		/// neither clears nor changes it.
		/// </summary>
		private string _actualRippleColor;
		[ClientName("actualRippleColor")]
		public string ActualRippleColor
		{
			get { return _actualRippleColor; }
			set
			{
				_actualRippleColor = value;
				MarkDirty("ActualRippleColor");
			}
		}

		/// <summary>
		/// Each corner is its own double, so rounding all four corners equally takes four
		/// assignments and yields four MarkDirty calls, one per corner name.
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
		/// Setting one corner leaves the other three at whatever they held, or 0 if never assigned.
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
		/// Shares a suffix with BackgroundColor and the variant background colors, but no code here
		/// copies values between them.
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
		/// The Disabled colors are stored whatever the Disabled flag holds; this class never reads
		/// that flag.
		/// </summary>
		private string _actualDisabledBackgroundColor;
		[ClientName("actualDisabledBackgroundColor")]
		public string ActualDisabledBackgroundColor
		{
			get { return _actualDisabledBackgroundColor; }
			set
			{
				_actualDisabledBackgroundColor = value;
				MarkDirty("ActualDisabledBackgroundColor");
			}
		}

		private string _actualDisabledBorderColor;
		[ClientName("actualDisabledBorderColor")]
		public string ActualDisabledBorderColor
		{
			get { return _actualDisabledBorderColor; }
			set
			{
				_actualDisabledBorderColor = value;
				MarkDirty("ActualDisabledBorderColor");
			}
		}

		private string _actualDisabledTextColor;
		[ClientName("actualDisabledTextColor")]
		public string ActualDisabledTextColor
		{
			get { return _actualDisabledTextColor; }
			set
			{
				_actualDisabledTextColor = value;
				MarkDirty("ActualDisabledTextColor");
			}
		}

		/// <summary>
		/// Like the other disabled elevations, an int that defaults to 0.
		/// </summary>
		private int _actualDisabledElevation;
		[ClientName("actualDisabledElevation")]
		public int ActualDisabledElevation
		{
			get { return _actualDisabledElevation; }
			set
			{
				_actualDisabledElevation = value;
				MarkDirty("ActualDisabledElevation");
			}
		}

		/// <summary>
		/// Elevation mode is a string, not an enum, so any text is accepted and marked.
		/// </summary>
		private string _actualElevationMode;
		[ClientName("actualElevationMode")]
		public string ActualElevationMode
		{
			get { return _actualElevationMode; }
			set
			{
				_actualElevationMode = value;
				MarkDirty("ActualElevationMode");
			}
		}

		/// <summary>
		/// ActualTextColor, ActualHoverTextColor, ActualFocusTextColor and ActualDisabledTextColor
		/// are four separate fields; none falls back to another when null.
		/// </summary>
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

		private string _actualHoverTextColor;
		[ClientName("actualHoverTextColor")]
		public string ActualHoverTextColor
		{
			get { return _actualHoverTextColor; }
			set
			{
				_actualHoverTextColor = value;
				MarkDirty("ActualHoverTextColor");
			}
		}

		/// <summary>
		/// Focus colors are stored whatever Focused and IsFocusStyleEnabled hold; no setter here
		/// consults either flag.
		/// </summary>
		private string _actualFocusBackgroundColor;
		[ClientName("actualFocusBackgroundColor")]
		public string ActualFocusBackgroundColor
		{
			get { return _actualFocusBackgroundColor; }
			set
			{
				_actualFocusBackgroundColor = value;
				MarkDirty("ActualFocusBackgroundColor");
			}
		}

		private string _actualFocusTextColor;
		[ClientName("actualFocusTextColor")]
		public string ActualFocusTextColor
		{
			get { return _actualFocusTextColor; }
			set
			{
				_actualFocusTextColor = value;
				MarkDirty("ActualFocusTextColor");
			}
		}

		private string _actualHoverBackgroundColor;
		[ClientName("actualHoverBackgroundColor")]
		public string ActualHoverBackgroundColor
		{
			get { return _actualHoverBackgroundColor; }
			set
			{
				_actualHoverBackgroundColor = value;
				MarkDirty("ActualHoverBackgroundColor");
			}
		}

		/// <summary>
		/// A double, so fractional widths such as 0.5 are kept as given.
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
		/// The Raised properties set the pattern that Flat, Outlined, Fab and Icon repeat: one
		/// prefix over background, disabled, hover, border, elevation, width, corner, ripple, text
		/// and focus settings, each in its own field. Assigning BackgroundColor leaves
		/// RaisedBackgroundColor null.
		/// </summary>
		private string _raisedBackgroundColor;
		[ClientName("raisedBackgroundColor")]
		public string RaisedBackgroundColor
		{
			get { return _raisedBackgroundColor; }
			set
			{
				_raisedBackgroundColor = value;
				MarkDirty("RaisedBackgroundColor");
			}
		}

		private string _raisedDisabledBackgroundColor;
		[ClientName("raisedDisabledBackgroundColor")]
		public string RaisedDisabledBackgroundColor
		{
			get { return _raisedDisabledBackgroundColor; }
			set
			{
				_raisedDisabledBackgroundColor = value;
				MarkDirty("RaisedDisabledBackgroundColor");
			}
		}

		private string _raisedDisabledBorderColor;
		[ClientName("raisedDisabledBorderColor")]
		public string RaisedDisabledBorderColor
		{
			get { return _raisedDisabledBorderColor; }
			set
			{
				_raisedDisabledBorderColor = value;
				MarkDirty("RaisedDisabledBorderColor");
			}
		}

		private string _raisedDisabledTextColor;
		[ClientName("raisedDisabledTextColor")]
		public string RaisedDisabledTextColor
		{
			get { return _raisedDisabledTextColor; }
			set
			{
				_raisedDisabledTextColor = value;
				MarkDirty("RaisedDisabledTextColor");
			}
		}

		/// <summary>
		/// Disabled elevation sits beside the disabled colors but is an int, defaulting to 0 like
		/// the resting, hover and focus elevations.
		/// </summary>
		private int _raisedDisabledElevation;
		[ClientName("raisedDisabledElevation")]
		public int RaisedDisabledElevation
		{
			get { return _raisedDisabledElevation; }
			set
			{
				_raisedDisabledElevation = value;
				MarkDirty("RaisedDisabledElevation");
			}
		}

		private string _raisedHoverBackgroundColor;
		[ClientName("raisedHoverBackgroundColor")]
		public string RaisedHoverBackgroundColor
		{
			get { return _raisedHoverBackgroundColor; }
			set
			{
				_raisedHoverBackgroundColor = value;
				MarkDirty("RaisedHoverBackgroundColor");
			}
		}

		private string _raisedBorderColor;
		[ClientName("raisedBorderColor")]
		public string RaisedBorderColor
		{
			get { return _raisedBorderColor; }
			set
			{
				_raisedBorderColor = value;
				MarkDirty("RaisedBorderColor");
			}
		}

		/// <summary>
		/// Resting, hover and focus elevations are three ints with three separate marks; none is
		/// derived from another.
		/// </summary>
		private int _raisedRestingElevation;
		[ClientName("raisedRestingElevation")]
		public int RaisedRestingElevation
		{
			get { return _raisedRestingElevation; }
			set
			{
				_raisedRestingElevation = value;
				MarkDirty("RaisedRestingElevation");
			}
		}

		private int _raisedHoverElevation;
		[ClientName("raisedHoverElevation")]
		public int RaisedHoverElevation
		{
			get { return _raisedHoverElevation; }
			set
			{
				_raisedHoverElevation = value;
				MarkDirty("RaisedHoverElevation");
			}
		}

		private int _raisedFocusElevation;
		[ClientName("raisedFocusElevation")]
		public int RaisedFocusElevation
		{
			get { return _raisedFocusElevation; }
			set
			{
				_raisedFocusElevation = value;
				MarkDirty("RaisedFocusElevation");
			}
		}

		/// <summary>
		/// A double, like every border width in this class.
		/// </summary>
		private double _raisedBorderWidth;
		[ClientName("raisedBorderWidth")]
		public double RaisedBorderWidth
		{
			get { return _raisedBorderWidth; }
			set
			{
				_raisedBorderWidth = value;
				MarkDirty("RaisedBorderWidth");
			}
		}

		/// <summary>
		/// Four corner doubles as in the other sets, each marked under its Raised-prefixed name.
		/// </summary>
		private double _raisedCornerRadiusBottomRight;
		[ClientName("raisedCornerRadiusBottomRight")]
		public double RaisedCornerRadiusBottomRight
		{
			get { return _raisedCornerRadiusBottomRight; }
			set
			{
				_raisedCornerRadiusBottomRight = value;
				MarkDirty("RaisedCornerRadiusBottomRight");
			}
		}

		private double _raisedCornerRadiusBottomLeft;
		[ClientName("raisedCornerRadiusBottomLeft")]
		public double RaisedCornerRadiusBottomLeft
		{
			get { return _raisedCornerRadiusBottomLeft; }
			set
			{
				_raisedCornerRadiusBottomLeft = value;
				MarkDirty("RaisedCornerRadiusBottomLeft");
			}
		}

		private double _raisedCornerRadiusTopLeft;
		[ClientName("raisedCornerRadiusTopLeft")]
		public double RaisedCornerRadiusTopLeft
		{
			get { return _raisedCornerRadiusTopLeft; }
			set
			{
				_raisedCornerRadiusTopLeft = value;
				MarkDirty("RaisedCornerRadiusTopLeft");
			}
		}

		private double _raisedCornerRadiusTopRight;
		[ClientName("raisedCornerRadiusTopRight")]
		public double RaisedCornerRadiusTopRight
		{
			get { return _raisedCornerRadiusTopRight; }
			set
			{
				_raisedCornerRadiusTopRight = value;
				MarkDirty("RaisedCornerRadiusTopRight");
			}
		}

		/// <summary>
		/// The Raised text and focus colors are declared further on, after the unprefixed
		/// RippleColor, but belong to this set.
		/// </summary>
		private string _raisedRippleColor;
		[ClientName("raisedRippleColor")]
		public string RaisedRippleColor
		{
			get { return _raisedRippleColor; }
			set
			{
				_raisedRippleColor = value;
				MarkDirty("RaisedRippleColor");
			}
		}

		/// <summary>
		/// The Flat set has the same members as the Raised set under the Flat prefix, declared in a
		/// different order, with its text and focus colors kept together.
		/// </summary>
		private string _flatBackgroundColor;
		[ClientName("flatBackgroundColor")]
		public string FlatBackgroundColor
		{
			get { return _flatBackgroundColor; }
			set
			{
				_flatBackgroundColor = value;
				MarkDirty("FlatBackgroundColor");
			}
		}

		private string _flatDisabledBackgroundColor;
		[ClientName("flatDisabledBackgroundColor")]
		public string FlatDisabledBackgroundColor
		{
			get { return _flatDisabledBackgroundColor; }
			set
			{
				_flatDisabledBackgroundColor = value;
				MarkDirty("FlatDisabledBackgroundColor");
			}
		}

		private string _flatDisabledBorderColor;
		[ClientName("flatDisabledBorderColor")]
		public string FlatDisabledBorderColor
		{
			get { return _flatDisabledBorderColor; }
			set
			{
				_flatDisabledBorderColor = value;
				MarkDirty("FlatDisabledBorderColor");
			}
		}

		private string _flatDisabledTextColor;
		[ClientName("flatDisabledTextColor")]
		public string FlatDisabledTextColor
		{
			get { return _flatDisabledTextColor; }
			set
			{
				_flatDisabledTextColor = value;
				MarkDirty("FlatDisabledTextColor");
			}
		}

		/// <summary>
		/// An int elevation; a value held as a long or a double needs a cast before it can be
		/// assigned.
		/// </summary>
		private int _flatDisabledElevation;
		[ClientName("flatDisabledElevation")]
		public int FlatDisabledElevation
		{
			get { return _flatDisabledElevation; }
			set
			{
				_flatDisabledElevation = value;
				MarkDirty("FlatDisabledElevation");
			}
		}

		private string _flatHoverBackgroundColor;
		[ClientName("flatHoverBackgroundColor")]
		public string FlatHoverBackgroundColor
		{
			get { return _flatHoverBackgroundColor; }
			set
			{
				_flatHoverBackgroundColor = value;
				MarkDirty("FlatHoverBackgroundColor");
			}
		}

		private string _flatBorderColor;
		[ClientName("flatBorderColor")]
		public string FlatBorderColor
		{
			get { return _flatBorderColor; }
			set
			{
				_flatBorderColor = value;
				MarkDirty("FlatBorderColor");
			}
		}

		/// <summary>
		/// Zero by default, so reading the property cannot tell an untouched Flat elevation from
		/// one set to 0.
		/// </summary>
		private int _flatRestingElevation;
		[ClientName("flatRestingElevation")]
		public int FlatRestingElevation
		{
			get { return _flatRestingElevation; }
			set
			{
				_flatRestingElevation = value;
				MarkDirty("FlatRestingElevation");
			}
		}

		private int _flatHoverElevation;
		[ClientName("flatHoverElevation")]
		public int FlatHoverElevation
		{
			get { return _flatHoverElevation; }
			set
			{
				_flatHoverElevation = value;
				MarkDirty("FlatHoverElevation");
			}
		}

		private int _flatFocusElevation;
		[ClientName("flatFocusElevation")]
		public int FlatFocusElevation
		{
			get { return _flatFocusElevation; }
			set
			{
				_flatFocusElevation = value;
				MarkDirty("FlatFocusElevation");
			}
		}

		/// <summary>
		/// Ripple color is stored regardless of DisableRipple; this class never links the two.
		/// </summary>
		private string _flatRippleColor;
		[ClientName("flatRippleColor")]
		public string FlatRippleColor
		{
			get { return _flatRippleColor; }
			set
			{
				_flatRippleColor = value;
				MarkDirty("FlatRippleColor");
			}
		}

		private string _flatTextColor;
		[ClientName("flatTextColor")]
		public string FlatTextColor
		{
			get { return _flatTextColor; }
			set
			{
				_flatTextColor = value;
				MarkDirty("FlatTextColor");
			}
		}

		private string _flatHoverTextColor;
		[ClientName("flatHoverTextColor")]
		public string FlatHoverTextColor
		{
			get { return _flatHoverTextColor; }
			set
			{
				_flatHoverTextColor = value;
				MarkDirty("FlatHoverTextColor");
			}
		}

		private string _flatFocusBackgroundColor;
		[ClientName("flatFocusBackgroundColor")]
		public string FlatFocusBackgroundColor
		{
			get { return _flatFocusBackgroundColor; }
			set
			{
				_flatFocusBackgroundColor = value;
				MarkDirty("FlatFocusBackgroundColor");
			}
		}

		private string _flatFocusTextColor;
		[ClientName("flatFocusTextColor")]
		public string FlatFocusTextColor
		{
			get { return _flatFocusTextColor; }
			set
			{
				_flatFocusTextColor = value;
				MarkDirty("FlatFocusTextColor");
			}
		}

		/// <summary>
		/// Border width for the Flat set, independent of BorderWidth and the other variant widths.
		/// </summary>
		private double _flatBorderWidth;
		[ClientName("flatBorderWidth")]
		public double FlatBorderWidth
		{
			get { return _flatBorderWidth; }
			set
			{
				_flatBorderWidth = value;
				MarkDirty("FlatBorderWidth");
			}
		}

		/// <summary>
		/// Four independent corner radii, each 0 until assigned.
		/// </summary>
		private double _flatCornerRadiusBottomRight;
		[ClientName("flatCornerRadiusBottomRight")]
		public double FlatCornerRadiusBottomRight
		{
			get { return _flatCornerRadiusBottomRight; }
			set
			{
				_flatCornerRadiusBottomRight = value;
				MarkDirty("FlatCornerRadiusBottomRight");
			}
		}

		private double _flatCornerRadiusBottomLeft;
		[ClientName("flatCornerRadiusBottomLeft")]
		public double FlatCornerRadiusBottomLeft
		{
			get { return _flatCornerRadiusBottomLeft; }
			set
			{
				_flatCornerRadiusBottomLeft = value;
				MarkDirty("FlatCornerRadiusBottomLeft");
			}
		}

		private double _flatCornerRadiusTopLeft;
		[ClientName("flatCornerRadiusTopLeft")]
		public double FlatCornerRadiusTopLeft
		{
			get { return _flatCornerRadiusTopLeft; }
			set
			{
				_flatCornerRadiusTopLeft = value;
				MarkDirty("FlatCornerRadiusTopLeft");
			}
		}

		private double _flatCornerRadiusTopRight;
		[ClientName("flatCornerRadiusTopRight")]
		public double FlatCornerRadiusTopRight
		{
			get { return _flatCornerRadiusTopRight; }
			set
			{
				_flatCornerRadiusTopRight = value;
				MarkDirty("FlatCornerRadiusTopRight");
			}
		}

		/// <summary>
		/// The unprefixed properties form the base set, with the same members as each variant set
		/// plus ElevationMode and the font settings. The font settings and the Raised text colors
		/// are declared among them.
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

		private string _disabledBackgroundColor;
		[ClientName("disabledBackgroundColor")]
		public string DisabledBackgroundColor
		{
			get { return _disabledBackgroundColor; }
			set
			{
				_disabledBackgroundColor = value;
				MarkDirty("DisabledBackgroundColor");
			}
		}

		private string _disabledBorderColor;
		[ClientName("disabledBorderColor")]
		public string DisabledBorderColor
		{
			get { return _disabledBorderColor; }
			set
			{
				_disabledBorderColor = value;
				MarkDirty("DisabledBorderColor");
			}
		}

		private string _disabledTextColor;
		[ClientName("disabledTextColor")]
		public string DisabledTextColor
		{
			get { return _disabledTextColor; }
			set
			{
				_disabledTextColor = value;
				MarkDirty("DisabledTextColor");
			}
		}

		/// <summary>
		/// An int like every elevation, 0 until assigned.
		/// </summary>
		private int _disabledElevation;
		[ClientName("disabledElevation")]
		public int DisabledElevation
		{
			get { return _disabledElevation; }
			set
			{
				_disabledElevation = value;
				MarkDirty("DisabledElevation");
			}
		}

		/// <summary>
		/// Apart from ActualElevationMode, this is the only elevation mode; the variant sets have
		/// none of their own.
		/// </summary>
		private string _elevationMode;
		[ClientName("elevationMode")]
		public string ElevationMode
		{
			get { return _elevationMode; }
			set
			{
				_elevationMode = value;
				MarkDirty("ElevationMode");
			}
		}

		private string _hoverBackgroundColor;
		[ClientName("hoverBackgroundColor")]
		public string HoverBackgroundColor
		{
			get { return _hoverBackgroundColor; }
			set
			{
				_hoverBackgroundColor = value;
				MarkDirty("HoverBackgroundColor");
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

		/// <summary>
		/// Separate from the Actual, Raised, Flat, Outlined, Fab and Icon resting elevations.
		/// </summary>
		private int _restingElevation;
		[ClientName("restingElevation")]
		public int RestingElevation
		{
			get { return _restingElevation; }
			set
			{
				_restingElevation = value;
				MarkDirty("RestingElevation");
			}
		}

		private int _hoverElevation;
		[ClientName("hoverElevation")]
		public int HoverElevation
		{
			get { return _hoverElevation; }
			set
			{
				_hoverElevation = value;
				MarkDirty("HoverElevation");
			}
		}

		private int _focusElevation;
		[ClientName("focusElevation")]
		public int FocusElevation
		{
			get { return _focusElevation; }
			set
			{
				_focusElevation = value;
				MarkDirty("FocusElevation");
			}
		}

		/// <summary>
		/// Font settings exist only here; neither the variant sets nor the Actual set have font
		/// properties.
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

		/// <summary>
		/// A double, 0 until assigned, so an unset size reads as 0 rather than as absent.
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

		/// <summary>
		/// Font style and weight are strings, so a numeric weight has to be given as text.
		/// </summary>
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
		/// TextColor and HoverTextColor are separate, and a null HoverTextColor is not filled from
		/// TextColor here.
		/// </summary>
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

		private string _hoverTextColor;
		[ClientName("hoverTextColor")]
		public string HoverTextColor
		{
			get { return _hoverTextColor; }
			set
			{
				_hoverTextColor = value;
				MarkDirty("HoverTextColor");
			}
		}

		/// <summary>
		/// Declared between the unprefixed text colors and the Raised text colors, but part of the
		/// unprefixed set.
		/// </summary>
		private string _rippleColor;
		[ClientName("rippleColor")]
		public string RippleColor
		{
			get { return _rippleColor; }
			set
			{
				_rippleColor = value;
				MarkDirty("RippleColor");
			}
		}

		/// <summary>
		/// RaisedTextColor and the three Raised properties after it complete the Raised set
		/// declared earlier, using the same store-then-mark setter.
		/// </summary>
		private string _raisedTextColor;
		[ClientName("raisedTextColor")]
		public string RaisedTextColor
		{
			get { return _raisedTextColor; }
			set
			{
				_raisedTextColor = value;
				MarkDirty("RaisedTextColor");
			}
		}

		private string _raisedHoverTextColor;
		[ClientName("raisedHoverTextColor")]
		public string RaisedHoverTextColor
		{
			get { return _raisedHoverTextColor; }
			set
			{
				_raisedHoverTextColor = value;
				MarkDirty("RaisedHoverTextColor");
			}
		}

		private string _raisedFocusBackgroundColor;
		[ClientName("raisedFocusBackgroundColor")]
		public string RaisedFocusBackgroundColor
		{
			get { return _raisedFocusBackgroundColor; }
			set
			{
				_raisedFocusBackgroundColor = value;
				MarkDirty("RaisedFocusBackgroundColor");
			}
		}

		private string _raisedFocusTextColor;
		[ClientName("raisedFocusTextColor")]
		public string RaisedFocusTextColor
		{
			get { return _raisedFocusTextColor; }
			set
			{
				_raisedFocusTextColor = value;
				MarkDirty("RaisedFocusTextColor");
			}
		}

		/// <summary>
		/// FocusBackgroundColor and FocusTextColor close the unprefixed color settings; the
		/// unprefixed BorderWidth and corners follow.
		/// </summary>
		private string _focusBackgroundColor;
		[ClientName("focusBackgroundColor")]
		public string FocusBackgroundColor
		{
			get { return _focusBackgroundColor; }
			set
			{
				_focusBackgroundColor = value;
				MarkDirty("FocusBackgroundColor");
			}
		}

		private string _focusTextColor;
		[ClientName("focusTextColor")]
		public string FocusTextColor
		{
			get { return _focusTextColor; }
			set
			{
				_focusTextColor = value;
				MarkDirty("FocusTextColor");
			}
		}

		/// <summary>
		/// A double, 0 until assigned, and separate from ActualBorderWidth.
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
		/// The unprefixed corners, each with its own mark like the variant corners.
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
		/// The Outlined set repeats the Raised members under its own prefix, declared as one block.
		/// </summary>
		private string _outlinedBackgroundColor;
		[ClientName("outlinedBackgroundColor")]
		public string OutlinedBackgroundColor
		{
			get { return _outlinedBackgroundColor; }
			set
			{
				_outlinedBackgroundColor = value;
				MarkDirty("OutlinedBackgroundColor");
			}
		}

		private string _outlinedDisabledBackgroundColor;
		[ClientName("outlinedDisabledBackgroundColor")]
		public string OutlinedDisabledBackgroundColor
		{
			get { return _outlinedDisabledBackgroundColor; }
			set
			{
				_outlinedDisabledBackgroundColor = value;
				MarkDirty("OutlinedDisabledBackgroundColor");
			}
		}

		private string _outlinedDisabledBorderColor;
		[ClientName("outlinedDisabledBorderColor")]
		public string OutlinedDisabledBorderColor
		{
			get { return _outlinedDisabledBorderColor; }
			set
			{
				_outlinedDisabledBorderColor = value;
				MarkDirty("OutlinedDisabledBorderColor");
			}
		}

		private string _outlinedDisabledTextColor;
		[ClientName("outlinedDisabledTextColor")]
		public string OutlinedDisabledTextColor
		{
			get { return _outlinedDisabledTextColor; }
			set
			{
				_outlinedDisabledTextColor = value;
				MarkDirty("OutlinedDisabledTextColor");
			}
		}

		/// <summary>
		/// An int elevation, 0 by default, stored whatever Disabled holds.
		/// </summary>
		private int _outlinedDisabledElevation;
		[ClientName("outlinedDisabledElevation")]
		public int OutlinedDisabledElevation
		{
			get { return _outlinedDisabledElevation; }
			set
			{
				_outlinedDisabledElevation = value;
				MarkDirty("OutlinedDisabledElevation");
			}
		}

		private string _outlinedHoverBackgroundColor;
		[ClientName("outlinedHoverBackgroundColor")]
		public string OutlinedHoverBackgroundColor
		{
			get { return _outlinedHoverBackgroundColor; }
			set
			{
				_outlinedHoverBackgroundColor = value;
				MarkDirty("OutlinedHoverBackgroundColor");
			}
		}

		private string _outlinedBorderColor;
		[ClientName("outlinedBorderColor")]
		public string OutlinedBorderColor
		{
			get { return _outlinedBorderColor; }
			set
			{
				_outlinedBorderColor = value;
				MarkDirty("OutlinedBorderColor");
			}
		}

		private int _outlinedRestingElevation;
		[ClientName("outlinedRestingElevation")]
		public int OutlinedRestingElevation
		{
			get { return _outlinedRestingElevation; }
			set
			{
				_outlinedRestingElevation = value;
				MarkDirty("OutlinedRestingElevation");
			}
		}

		private int _outlinedHoverElevation;
		[ClientName("outlinedHoverElevation")]
		public int OutlinedHoverElevation
		{
			get { return _outlinedHoverElevation; }
			set
			{
				_outlinedHoverElevation = value;
				MarkDirty("OutlinedHoverElevation");
			}
		}

		private int _outlinedFocusElevation;
		[ClientName("outlinedFocusElevation")]
		public int OutlinedFocusElevation
		{
			get { return _outlinedFocusElevation; }
			set
			{
				_outlinedFocusElevation = value;
				MarkDirty("OutlinedFocusElevation");
			}
		}

		/// <summary>
		/// Outlined border width: a double stored as given, with no minimum.
		/// </summary>
		private double _outlinedBorderWidth;
		[ClientName("outlinedBorderWidth")]
		public double OutlinedBorderWidth
		{
			get { return _outlinedBorderWidth; }
			set
			{
				_outlinedBorderWidth = value;
				MarkDirty("OutlinedBorderWidth");
			}
		}

		/// <summary>
		/// Four Outlined corner radii, set and marked one at a time.
		/// </summary>
		private double _outlinedCornerRadiusBottomRight;
		[ClientName("outlinedCornerRadiusBottomRight")]
		public double OutlinedCornerRadiusBottomRight
		{
			get { return _outlinedCornerRadiusBottomRight; }
			set
			{
				_outlinedCornerRadiusBottomRight = value;
				MarkDirty("OutlinedCornerRadiusBottomRight");
			}
		}

		private double _outlinedCornerRadiusBottomLeft;
		[ClientName("outlinedCornerRadiusBottomLeft")]
		public double OutlinedCornerRadiusBottomLeft
		{
			get { return _outlinedCornerRadiusBottomLeft; }
			set
			{
				_outlinedCornerRadiusBottomLeft = value;
				MarkDirty("OutlinedCornerRadiusBottomLeft");
			}
		}

		private double _outlinedCornerRadiusTopLeft;
		[ClientName("outlinedCornerRadiusTopLeft")]
		public double OutlinedCornerRadiusTopLeft
		{
			get { return _outlinedCornerRadiusTopLeft; }
			set
			{
				_outlinedCornerRadiusTopLeft = value;
				MarkDirty("OutlinedCornerRadiusTopLeft");
			}
		}

		private double _outlinedCornerRadiusTopRight;
		[ClientName("outlinedCornerRadiusTopRight")]
		public double OutlinedCornerRadiusTopRight
		{
			get { return _outlinedCornerRadiusTopRight; }
			set
			{
				_outlinedCornerRadiusTopRight = value;
				MarkDirty("OutlinedCornerRadiusTopRight");
			}
		}

		private string _outlinedRippleColor;
		[ClientName("outlinedRippleColor")]
		public string OutlinedRippleColor
		{
			get { return _outlinedRippleColor; }
			set
			{
				_outlinedRippleColor = value;
				MarkDirty("OutlinedRippleColor");
			}
		}

		private string _outlinedTextColor;
		[ClientName("outlinedTextColor")]
		public string OutlinedTextColor
		{
			get { return _outlinedTextColor; }
			set
			{
				_outlinedTextColor = value;
				MarkDirty("OutlinedTextColor");
			}
		}

		private string _outlinedHoverTextColor;
		[ClientName("outlinedHoverTextColor")]
		public string OutlinedHoverTextColor
		{
			get { return _outlinedHoverTextColor; }
			set
			{
				_outlinedHoverTextColor = value;
				MarkDirty("OutlinedHoverTextColor");
			}
		}

		private string _outlinedFocusBackgroundColor;
		[ClientName("outlinedFocusBackgroundColor")]
		public string OutlinedFocusBackgroundColor
		{
			get { return _outlinedFocusBackgroundColor; }
			set
			{
				_outlinedFocusBackgroundColor = value;
				MarkDirty("OutlinedFocusBackgroundColor");
			}
		}

		private string _outlinedFocusTextColor;
		[ClientName("outlinedFocusTextColor")]
		public string OutlinedFocusTextColor
		{
			get { return _outlinedFocusTextColor; }
			set
			{
				_outlinedFocusTextColor = value;
				MarkDirty("OutlinedFocusTextColor");
			}
		}

		/// <summary>
		/// The Fab set repeats the same members under its own prefix; its fields start unset like
		/// all the others.
		/// </summary>
		private string _fabBackgroundColor;
		[ClientName("fabBackgroundColor")]
		public string FabBackgroundColor
		{
			get { return _fabBackgroundColor; }
			set
			{
				_fabBackgroundColor = value;
				MarkDirty("FabBackgroundColor");
			}
		}

		private string _fabDisabledBackgroundColor;
		[ClientName("fabDisabledBackgroundColor")]
		public string FabDisabledBackgroundColor
		{
			get { return _fabDisabledBackgroundColor; }
			set
			{
				_fabDisabledBackgroundColor = value;
				MarkDirty("FabDisabledBackgroundColor");
			}
		}

		private string _fabDisabledBorderColor;
		[ClientName("fabDisabledBorderColor")]
		public string FabDisabledBorderColor
		{
			get { return _fabDisabledBorderColor; }
			set
			{
				_fabDisabledBorderColor = value;
				MarkDirty("FabDisabledBorderColor");
			}
		}

		private string _fabDisabledTextColor;
		[ClientName("fabDisabledTextColor")]
		public string FabDisabledTextColor
		{
			get { return _fabDisabledTextColor; }
			set
			{
				_fabDisabledTextColor = value;
				MarkDirty("FabDisabledTextColor");
			}
		}

		/// <summary>
		/// An int, 0 until assigned.
		/// </summary>
		private int _fabDisabledElevation;
		[ClientName("fabDisabledElevation")]
		public int FabDisabledElevation
		{
			get { return _fabDisabledElevation; }
			set
			{
				_fabDisabledElevation = value;
				MarkDirty("FabDisabledElevation");
			}
		}

		private string _fabHoverBackgroundColor;
		[ClientName("fabHoverBackgroundColor")]
		public string FabHoverBackgroundColor
		{
			get { return _fabHoverBackgroundColor; }
			set
			{
				_fabHoverBackgroundColor = value;
				MarkDirty("FabHoverBackgroundColor");
			}
		}

		private string _fabBorderColor;
		[ClientName("fabBorderColor")]
		public string FabBorderColor
		{
			get { return _fabBorderColor; }
			set
			{
				_fabBorderColor = value;
				MarkDirty("FabBorderColor");
			}
		}

		private int _fabRestingElevation;
		[ClientName("fabRestingElevation")]
		public int FabRestingElevation
		{
			get { return _fabRestingElevation; }
			set
			{
				_fabRestingElevation = value;
				MarkDirty("FabRestingElevation");
			}
		}

		private int _fabHoverElevation;
		[ClientName("fabHoverElevation")]
		public int FabHoverElevation
		{
			get { return _fabHoverElevation; }
			set
			{
				_fabHoverElevation = value;
				MarkDirty("FabHoverElevation");
			}
		}

		private int _fabFocusElevation;
		[ClientName("fabFocusElevation")]
		public int FabFocusElevation
		{
			get { return _fabFocusElevation; }
			set
			{
				_fabFocusElevation = value;
				MarkDirty("FabFocusElevation");
			}
		}

		/// <summary>
		/// A double width with no range check.
		/// </summary>
		private double _fabBorderWidth;
		[ClientName("fabBorderWidth")]
		public double FabBorderWidth
		{
			get { return _fabBorderWidth; }
			set
			{
				_fabBorderWidth = value;
				MarkDirty("FabBorderWidth");
			}
		}

		/// <summary>
		/// Four Fab corner doubles, independent of each other.
		/// </summary>
		private double _fabCornerRadiusBottomRight;
		[ClientName("fabCornerRadiusBottomRight")]
		public double FabCornerRadiusBottomRight
		{
			get { return _fabCornerRadiusBottomRight; }
			set
			{
				_fabCornerRadiusBottomRight = value;
				MarkDirty("FabCornerRadiusBottomRight");
			}
		}

		private double _fabCornerRadiusBottomLeft;
		[ClientName("fabCornerRadiusBottomLeft")]
		public double FabCornerRadiusBottomLeft
		{
			get { return _fabCornerRadiusBottomLeft; }
			set
			{
				_fabCornerRadiusBottomLeft = value;
				MarkDirty("FabCornerRadiusBottomLeft");
			}
		}

		private double _fabCornerRadiusTopLeft;
		[ClientName("fabCornerRadiusTopLeft")]
		public double FabCornerRadiusTopLeft
		{
			get { return _fabCornerRadiusTopLeft; }
			set
			{
				_fabCornerRadiusTopLeft = value;
				MarkDirty("FabCornerRadiusTopLeft");
			}
		}

		private double _fabCornerRadiusTopRight;
		[ClientName("fabCornerRadiusTopRight")]
		public double FabCornerRadiusTopRight
		{
			get { return _fabCornerRadiusTopRight; }
			set
			{
				_fabCornerRadiusTopRight = value;
				MarkDirty("FabCornerRadiusTopRight");
			}
		}

		private string _fabRippleColor;
		[ClientName("fabRippleColor")]
		public string FabRippleColor
		{
			get { return _fabRippleColor; }
			set
			{
				_fabRippleColor = value;
				MarkDirty("FabRippleColor");
			}
		}

		private string _fabTextColor;
		[ClientName("fabTextColor")]
		public string FabTextColor
		{
			get { return _fabTextColor; }
			set
			{
				_fabTextColor = value;
				MarkDirty("FabTextColor");
			}
		}

		private string _fabHoverTextColor;
		[ClientName("fabHoverTextColor")]
		public string FabHoverTextColor
		{
			get { return _fabHoverTextColor; }
			set
			{
				_fabHoverTextColor = value;
				MarkDirty("FabHoverTextColor");
			}
		}

		private string _fabFocusBackgroundColor;
		[ClientName("fabFocusBackgroundColor")]
		public string FabFocusBackgroundColor
		{
			get { return _fabFocusBackgroundColor; }
			set
			{
				_fabFocusBackgroundColor = value;
				MarkDirty("FabFocusBackgroundColor");
			}
		}

		private string _fabFocusTextColor;
		[ClientName("fabFocusTextColor")]
		public string FabFocusTextColor
		{
			get { return _fabFocusTextColor; }
			set
			{
				_fabFocusTextColor = value;
				MarkDirty("FabFocusTextColor");
			}
		}

		/// <summary>
		/// The Icon set is the last variant block, with the same members as Fab, Outlined, Flat and
		/// Raised.
		/// </summary>
		private string _iconBackgroundColor;
		[ClientName("iconBackgroundColor")]
		public string IconBackgroundColor
		{
			get { return _iconBackgroundColor; }
			set
			{
				_iconBackgroundColor = value;
				MarkDirty("IconBackgroundColor");
			}
		}

		private string _iconDisabledBackgroundColor;
		[ClientName("iconDisabledBackgroundColor")]
		public string IconDisabledBackgroundColor
		{
			get { return _iconDisabledBackgroundColor; }
			set
			{
				_iconDisabledBackgroundColor = value;
				MarkDirty("IconDisabledBackgroundColor");
			}
		}

		private string _iconDisabledBorderColor;
		[ClientName("iconDisabledBorderColor")]
		public string IconDisabledBorderColor
		{
			get { return _iconDisabledBorderColor; }
			set
			{
				_iconDisabledBorderColor = value;
				MarkDirty("IconDisabledBorderColor");
			}
		}

		private string _iconDisabledTextColor;
		[ClientName("iconDisabledTextColor")]
		public string IconDisabledTextColor
		{
			get { return _iconDisabledTextColor; }
			set
			{
				_iconDisabledTextColor = value;
				MarkDirty("IconDisabledTextColor");
			}
		}

		/// <summary>
		/// Disabled elevation for the Icon set, an int defaulting to 0.
		/// </summary>
		private int _iconDisabledElevation;
		[ClientName("iconDisabledElevation")]
		public int IconDisabledElevation
		{
			get { return _iconDisabledElevation; }
			set
			{
				_iconDisabledElevation = value;
				MarkDirty("IconDisabledElevation");
			}
		}

		private string _iconHoverBackgroundColor;
		[ClientName("iconHoverBackgroundColor")]
		public string IconHoverBackgroundColor
		{
			get { return _iconHoverBackgroundColor; }
			set
			{
				_iconHoverBackgroundColor = value;
				MarkDirty("IconHoverBackgroundColor");
			}
		}

		private string _iconBorderColor;
		[ClientName("iconBorderColor")]
		public string IconBorderColor
		{
			get { return _iconBorderColor; }
			set
			{
				_iconBorderColor = value;
				MarkDirty("IconBorderColor");
			}
		}

		private int _iconRestingElevation;
		[ClientName("iconRestingElevation")]
		public int IconRestingElevation
		{
			get { return _iconRestingElevation; }
			set
			{
				_iconRestingElevation = value;
				MarkDirty("IconRestingElevation");
			}
		}

		private int _iconHoverElevation;
		[ClientName("iconHoverElevation")]
		public int IconHoverElevation
		{
			get { return _iconHoverElevation; }
			set
			{
				_iconHoverElevation = value;
				MarkDirty("IconHoverElevation");
			}
		}

		private int _iconFocusElevation;
		[ClientName("iconFocusElevation")]
		public int IconFocusElevation
		{
			get { return _iconFocusElevation; }
			set
			{
				_iconFocusElevation = value;
				MarkDirty("IconFocusElevation");
			}
		}

		/// <summary>
		/// A double width, independent of the other sets' widths.
		/// </summary>
		private double _iconBorderWidth;
		[ClientName("iconBorderWidth")]
		public double IconBorderWidth
		{
			get { return _iconBorderWidth; }
			set
			{
				_iconBorderWidth = value;
				MarkDirty("IconBorderWidth");
			}
		}

		/// <summary>
		/// Icon corners, set and marked one corner at a time.
		/// </summary>
		private double _iconCornerRadiusBottomRight;
		[ClientName("iconCornerRadiusBottomRight")]
		public double IconCornerRadiusBottomRight
		{
			get { return _iconCornerRadiusBottomRight; }
			set
			{
				_iconCornerRadiusBottomRight = value;
				MarkDirty("IconCornerRadiusBottomRight");
			}
		}

		private double _iconCornerRadiusBottomLeft;
		[ClientName("iconCornerRadiusBottomLeft")]
		public double IconCornerRadiusBottomLeft
		{
			get { return _iconCornerRadiusBottomLeft; }
			set
			{
				_iconCornerRadiusBottomLeft = value;
				MarkDirty("IconCornerRadiusBottomLeft");
			}
		}

		private double _iconCornerRadiusTopLeft;
		[ClientName("iconCornerRadiusTopLeft")]
		public double IconCornerRadiusTopLeft
		{
			get { return _iconCornerRadiusTopLeft; }
			set
			{
				_iconCornerRadiusTopLeft = value;
				MarkDirty("IconCornerRadiusTopLeft");
			}
		}

		private double _iconCornerRadiusTopRight;
		[ClientName("iconCornerRadiusTopRight")]
		public double IconCornerRadiusTopRight
		{
			get { return _iconCornerRadiusTopRight; }
			set
			{
				_iconCornerRadiusTopRight = value;
				MarkDirty("IconCornerRadiusTopRight");
			}
		}

		private string _iconRippleColor;
		[ClientName("iconRippleColor")]
		public string IconRippleColor
		{
			get { return _iconRippleColor; }
			set
			{
				_iconRippleColor = value;
				MarkDirty("IconRippleColor");
			}
		}

		private string _iconTextColor;
		[ClientName("iconTextColor")]
		public string IconTextColor
		{
			get { return _iconTextColor; }
			set
			{
				_iconTextColor = value;
				MarkDirty("IconTextColor");
			}
		}

		private string _iconHoverTextColor;
		[ClientName("iconHoverTextColor")]
		public string IconHoverTextColor
		{
			get { return _iconHoverTextColor; }
			set
			{
				_iconHoverTextColor = value;
				MarkDirty("IconHoverTextColor");
			}
		}

		private string _iconFocusBackgroundColor;
		[ClientName("iconFocusBackgroundColor")]
		public string IconFocusBackgroundColor
		{
			get { return _iconFocusBackgroundColor; }
			set
			{
				_iconFocusBackgroundColor = value;
				MarkDirty("IconFocusBackgroundColor");
			}
		}

		/// <summary>
		/// Last of the Icon settings; the properties after it do not belong to any styling set.
		/// </summary>
		private string _iconFocusTextColor;
		[ClientName("iconFocusTextColor")]
		public string IconFocusTextColor
		{
			get { return _iconFocusTextColor; }
			set
			{
				_iconFocusTextColor = value;
				MarkDirty("IconFocusTextColor");
			}
		}

		/// <summary>
		/// InputId and Id are separate strings; setting one neither fills nor clears the other.
		/// </summary>
		private string _inputId;
		[ClientName("inputId")]
		public string InputId
		{
			get { return _inputId; }
			set
			{
				_inputId = value;
				MarkDirty("InputId");
			}
		}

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
		/// Display, FlexDirection, FlexGrow and AlignItems are all strings, stored as given.
		/// </summary>
		private string _display;
		[ClientName("display")]
		public string Display
		{
			get { return _display; }
			set
			{
				_display = value;
				MarkDirty("Display");
			}
		}

		private string _flexDirection;
		[ClientName("flexDirection")]
		public string FlexDirection
		{
			get { return _flexDirection; }
			set
			{
				_flexDirection = value;
				MarkDirty("FlexDirection");
			}
		}

		/// <summary>
		/// FlexGrow is a string rather than a number, so a grow factor such as 1 has to be assigned
		/// as the text "1".
		/// </summary>
		private string _flexGrow;
		[ClientName("flexGrow")]
		public string FlexGrow
		{
			get { return _flexGrow; }
			set
			{
				_flexGrow = value;
				MarkDirty("FlexGrow");
			}
		}

		private string _alignItems;
		[ClientName("alignItems")]
		public string AlignItems
		{
			get { return _alignItems; }
			set
			{
				_alignItems = value;
				MarkDirty("AlignItems");
			}
		}

		/// <summary>
		/// ValueRef has no NativeProperty attribute, unlike ClickedRef, GotFocusRef and
		/// LostFocusRef.
		/// </summary>
		private string _valueRef;
		[ClientName("valueRef")]
		public string ValueRef
		{
			get { return _valueRef; }
			set
			{
				_valueRef = value;
				MarkDirty("ValueRef");
			}
		}

		/// <summary>
		/// Name is independent of Id and InputId.
		/// </summary>
		private string _name;
		[ClientName("name")]
		public string Name
		{
			get { return _name; }
			set
			{
				_name = value;
				MarkDirty("Name");
			}
		}

		/// <summary>
		/// TabIndex is an int defaulting to 0, so an untouched description reads 0, not an absent
		/// index.
		/// </summary>
		private int _tabIndex;
		[ClientName("tabIndex")]
		public int TabIndex
		{
			get { return _tabIndex; }
			set
			{
				_tabIndex = value;
				MarkDirty("TabIndex");
			}
		}

		/// <summary>
		/// Stored as given, and null until assigned.
		/// </summary>
		private string _ariaLabel;
		[ClientName("ariaLabel")]
		public string AriaLabel
		{
			get { return _ariaLabel; }
			set
			{
				_ariaLabel = value;
				MarkDirty("AriaLabel");
			}
		}

		/// <summary>
		/// Flags like this one default to false and are marked whenever assigned, even when
		/// assigned false.
		/// </summary>
		private bool _fillAvailableSpace;
		[ClientName("fillAvailableSpace")]
		public bool FillAvailableSpace
		{
			get { return _fillAvailableSpace; }
			set
			{
				_fillAvailableSpace = value;
				MarkDirty("FillAvailableSpace");
			}
		}

		/// <summary>
		/// Focused is stored and marked like any other setting; nothing in this class updates it on
		/// its own.
		/// </summary>
		private bool _focused;
		[ClientName("focused")]
		public bool Focused
		{
			get { return _focused; }
			set
			{
				_focused = value;
				MarkDirty("Focused");
			}
		}

		/// <summary>
		/// Stored independently of Focused; neither setter touches the other field.
		/// </summary>
		private bool _isFocusStyleEnabled;
		[ClientName("isFocusStyleEnabled")]
		public bool IsFocusStyleEnabled
		{
			get { return _isFocusStyleEnabled; }
			set
			{
				_isFocusStyleEnabled = value;
				MarkDirty("IsFocusStyleEnabled");
			}
		}

		/// <summary>
		/// DisableRipple and ActualDisableRipple are separate flags; setting one leaves the other
		/// false unless it is assigned too.
		/// </summary>
		private bool _disableRipple;
		[ClientName("disableRipple")]
		public bool DisableRipple
		{
			get { return _disableRipple; }
			set
			{
				_disableRipple = value;
				MarkDirty("DisableRipple");
			}
		}

		private bool _actualDisableRipple;
		[ClientName("actualDisableRipple")]
		public bool ActualDisableRipple
		{
			get { return _actualDisableRipple; }
			set
			{
				_actualDisableRipple = value;
				MarkDirty("ActualDisableRipple");
			}
		}

		/// <summary>
		/// DisableHover and IsHover are separate flags; setting DisableHover does not reset
		/// IsHover.
		/// </summary>
		private bool _disableHover;
		[ClientName("disableHover")]
		public bool DisableHover
		{
			get { return _disableHover; }
			set
			{
				_disableHover = value;
				MarkDirty("DisableHover");
			}
		}

		private bool _isHover;
		[ClientName("isHover")]
		public bool IsHover
		{
			get { return _isHover; }
			set
			{
				_isHover = value;
				MarkDirty("IsHover");
			}
		}

		/// <summary>
		/// Disabled does not change any Disabled-prefixed color or elevation; those are stored
		/// separately.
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
		/// Stored and marked; nothing in this class reacts to it.
		/// </summary>
		private bool _disableTransitions;
		[ClientName("disableTransitions")]
		public bool DisableTransitions
		{
			get { return _disableTransitions; }
			set
			{
				_disableTransitions = value;
				MarkDirty("DisableTransitions");
			}
		}

		/// <summary>
		/// Independent of Disabled; each flag has its own field and its own mark.
		/// </summary>
		private bool _disablePointer;
		[ClientName("disablePointer")]
		public bool DisablePointer
		{
			get { return _disablePointer; }
			set
			{
				_disablePointer = value;
				MarkDirty("DisablePointer");
			}
		}

		/// <summary>
		/// Content padding is four doubles (left, top, right, bottom), each marked under its own
		/// name.
		/// </summary>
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

		/// <summary>
		/// Horizontal and vertical content alignment are free strings with no enum check.
		/// </summary>
		private string _horizontalContentAlignment;
		[ClientName("horizontalContentAlignment")]
		public string HorizontalContentAlignment
		{
			get { return _horizontalContentAlignment; }
			set
			{
				_horizontalContentAlignment = value;
				MarkDirty("HorizontalContentAlignment");
			}
		}

		private string _verticalContentAlignment;
		[ClientName("verticalContentAlignment")]
		public string VerticalContentAlignment
		{
			get { return _verticalContentAlignment; }
			set
			{
				_verticalContentAlignment = value;
				MarkDirty("VerticalContentAlignment");
			}
		}

		/// <summary>
		/// ClickTunneling and StopPropagation are independent flags defaulting to false.
		/// </summary>
		private bool _clickTunneling;
		[ClientName("clickTunneling")]
		public bool ClickTunneling
		{
			get { return _clickTunneling; }
			set
			{
				_clickTunneling = value;
				MarkDirty("ClickTunneling");
			}
		}

		private bool _stopPropagation;
		[ClientName("stopPropagation")]
		public bool StopPropagation
		{
			get { return _stopPropagation; }
			set
			{
				_stopPropagation = value;
				MarkDirty("StopPropagation");
			}
		}

		/// <summary>
		/// One of the three Ref strings that carry NativeProperty; its setter otherwise follows the
		/// same store-then-mark pattern.
		/// </summary>
		private string _clickedRef;
		[NativeProperty]
		[ClientName("clickedRef")]
		public string ClickedRef
		{
			get { return _clickedRef; }
			set
			{
				_clickedRef = value;
				MarkDirty("ClickedRef");
			}
		}

		/// <summary>
		/// Also carries NativeProperty; stored as given, and null until assigned.
		/// </summary>
		private string _gotFocusRef;
		[NativeProperty]
		[ClientName("gotFocusRef")]
		public string GotFocusRef
		{
			get { return _gotFocusRef; }
			set
			{
				_gotFocusRef = value;
				MarkDirty("GotFocusRef");
			}
		}

		/// <summary>
		/// The last property; like GotFocusRef, it carries NativeProperty alongside its ClientName.
		/// </summary>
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
	}
}
