/*
 * Registers the descriptive metadata for the ValueOverlay type with a TypeDescriptionContext and
 * defines the description object that holds its values. The metadata class fills one static
 * dictionary the first time it is needed, mapping property keys to type descriptor strings.
 * Register registers the series base type, then ensures that dictionary and marks it seen, which
 * also registers the overlay-text event-args type. It then binds the name ValueOverlay to both a
 * constructor factory and the dictionary. Each description property keeps its value in a backing
 * field and reports its key through MarkDirty, and the module class forwards to that registration.
 */
using System;

#region Module Metadata
namespace Synetors.Controls.Description {
	
	/// <summary>
	/// Owns the ValueOverlay key map as static state shared by every context, while per-context
	/// bookkeeping goes through HasMetadata and MarkSeen.
	/// </summary>
	public class ValueOverlayDescriptionMetadata	{
		/// <summary>
		/// Stays null until the first EnsureMetadata call, then is reused, so every context that
		/// registers ValueOverlay is handed this same dictionary instance.
		/// </summary>
		static System.Collections.Generic.Dictionary<System.String, System.String> _metadata;

		/// <summary>
		/// Builds the dictionary on first use, then does per-context work once: it returns early
		/// for a context that already has the dictionary, otherwise it marks it and registers the
		/// dependent event-args type.
		/// </summary>
		static void EnsureMetadata(TypeDescriptionContext context) {
			// Filling happens only while the field is null, so the base keys and this type's keys
			// are written once per process, not once per context.
			if (_metadata == null)
			{
				_metadata = new System.Collections.Generic.Dictionary<System.String, System.String>();
				FillMetadata(_metadata);
			}

			// A context that already has this dictionary returns here, which keeps the dependency
			// registration below from running a second time for that context.
			if (context.HasMetadata(_metadata))
			{
				return;
			}

			// The mark is placed before the event-args registration, so that registration runs
			// only after this dictionary is already recorded for the context.
			context.MarkSeen(_metadata);


			// Registers the type named by the StylingOverlayTextRef@args entry, so the event's
			// argument type is described whenever ValueOverlay is first described in a context.
			OverlayTextUpdatingEventArgsDescriptionMetadata.Register(context);
		}

		/// <summary>
		/// Writes the SeriesDescription keys and then this type's own keys into the given
		/// dictionary; being internal, it can be called from elsewhere in the assembly the same way
		/// this method calls SeriesDescriptionMetadata.FillMetadata.
		/// </summary>
		internal static void FillMetadata(System.Collections.Generic.Dictionary<System.String, System.String> metadata)
		{
			// Base keys go in first; the indexer assignments below replace any base entry with the
			// same key instead of throwing, as Dictionary.Add would.
			SeriesDescriptionMetadata.FillMetadata(metadata);
			// A parenthesized prefix of tagged alternate names precedes the descriptor; here both
			// tags map to Axis, and the descriptor itself is DataRef::object while the property is
			// a plain string.
			metadata["AxisRef"] = "(w:Axis,p:Axis)DataRef::object";
			// Keys with an @ suffix annotate the property named before the @ rather than
			// describing a property of their own; this one sets name binding to true for AxisRef.
			metadata["AxisRef@nameBinding"] = "true";
			// Number descriptors name the width after the colon, double or int, matching the
			// backing field types in the description class.
			metadata["Value"] = "Number:double";
			// Date matches the DateTime backing field of DateValue.
			metadata["DateValue"] = "Date";
			metadata["IsAxisAnnotationEnabled"] = "Boolean";
			// A method reference stored as a string in the description class, not as a delegate.
			metadata["AxisAnnotationFormatLabelRef"] = "(w:AxisAnnotationFormatLabel,p:AxisAnnotationFormatLabel)MethodRef";
			// Brush entries are held as strings in the description class, not as brush objects.
			metadata["AxisAnnotationTextColor"] = "Brush";
			metadata["AxisAnnotationBackground"] = "Brush";
			metadata["AxisAnnotationBackgroundCornerRadius"] = "Number:double";
			// The only int-typed entry this type adds; its backing field is Int32 while the other
			// numeric entries are doubles.
			metadata["AxisAnnotationInterpolatedValuePrecision"] = "Number:int";
			metadata["AxisAnnotationOutline"] = "Brush";
			metadata["AxisAnnotationPaddingLeft"] = "Number:double";
			metadata["AxisAnnotationPaddingTop"] = "Number:double";
			metadata["AxisAnnotationPaddingRight"] = "Number:double";
			metadata["AxisAnnotationPaddingBottom"] = "Number:double";
			metadata["AxisAnnotationStrokeThickness"] = "Number:double";
			// The property is a string; the allowed names are the semicolon-separated list in the
			// entry that follows.
			metadata["OverlayTextLocation"] = "ExportedType:string:OverlayTextLocation";
			// Nineteen names separated by semicolons, from Auto through Hidden; the setter stores
			// any string it is given and does not look at this list.
			metadata["OverlayTextLocation@names"] = "Auto;InsideMiddleCenter;InsideMiddleLeft;InsideMiddleRight;InsideTopLeft;InsideTopCenter;InsideTopRight;InsideBottomLeft;InsideBottomCenter;InsideBottomRight;OutsideTopLeft;OutsideTopCenter;OutsideTopRight;OutsideMiddleLeft;OutsideMiddleRight;OutsideBottomLeft;OutsideBottomCenter;OutsideBottomRight;Hidden";
			metadata["OverlayTextHorizontalMargin"] = "Number:double";
			metadata["OverlayTextVerticalMargin"] = "Number:double";
			metadata["OverlayTextHorizontalPadding"] = "Number:double";
			metadata["OverlayTextVerticalPadding"] = "Number:double";
			metadata["OverlayTextAngle"] = "Number:double";
			metadata["OverlayTextColor"] = "Brush";
			metadata["OverlayTextBackground"] = "Brush";
			metadata["OverlayTextBorderColor"] = "Brush";
			metadata["OverlayTextBorderRadius"] = "Number:double";
			metadata["OverlayTextBorderThickness"] = "Number:double";
			metadata["OverlayTextVisible"] = "Boolean";
			metadata["OverlayText"] = "String";
			metadata["OverlayTextColorShift"] = "Number:double";
			// The Color, Background and Border groups each use the same Shift, Mode and MatchLayer
			// triple, and all three Mode entries share one enum and the same five names.
			metadata["OverlayTextColorMode"] = "ExportedType:string:AnnotationAppearanceMode";
			metadata["OverlayTextColorMode@names"] = "Auto;BrightnessShift;SaturationShift;DashPattern;OpacityShift";
			metadata["OverlayTextColorMatchLayer"] = "Boolean";
			metadata["OverlayTextBackgroundShift"] = "Number:double";
			metadata["OverlayTextBackgroundMode"] = "ExportedType:string:AnnotationAppearanceMode";
			metadata["OverlayTextBackgroundMode@names"] = "Auto;BrightnessShift;SaturationShift;DashPattern;OpacityShift";
			metadata["OverlayTextBackgroundMatchLayer"] = "Boolean";
			metadata["OverlayTextBorderShift"] = "Number:double";
			metadata["OverlayTextBorderMode"] = "ExportedType:string:AnnotationAppearanceMode";
			metadata["OverlayTextBorderMode@names"] = "Auto;BrightnessShift;SaturationShift;DashPattern;OpacityShift";
			metadata["OverlayTextBorderMatchLayer"] = "Boolean";
			// Font entries carry a parenthesized list of tag:key pairs, some with a /Transform
			// suffix, ahead of the plain type; these four, with StylingOverlayTextRef, are the
			// properties marked NativeProperty in the description class.
			metadata["OverlayTextFontFamily"] = "(w:OverlayTextFontFamily/FontFamilyTransform,s:OverlayTextStyle/FontFamilyTransform,xam:OverlayTextFontFamily,wf:OverlayTextFontFamily,web:overlayTextStyle/FontFamilyTransform)String";
			metadata["OverlayTextFontSize"] = "(w:OverlayTextFontSize,s:OverlayTextStyle/FontSizeTransform,xam:OverlayTextFontSize,wf:OverlayTextFontSize,web:overlayTextStyle/FontSizeTransform)Number:double";
			// Unlike FontFamily and FontSize, the style and weight entries map the wf tag to
			// OverlayTextTextStyle instead of a key of their own name, and use a p tag where those
			// two use xam.
			metadata["OverlayTextFontStyle"] = "(w:OverlayTextFontStyle/FontStyleTransform,p:OverlayTextFontStyle/FontStyleTransform,wf:OverlayTextTextStyle/FontStyleTransform,s:OverlayTextStyle/FontStyleTransform,web:overlayTextStyle/FontStyleTransform)String";
			metadata["OverlayTextFontWeight"] = "(w:OverlayTextFontWeight/FontWeightTransform,p:OverlayTextFontWeight/FontWeightTransform,wf:OverlayTextTextStyle/FontWeightTransform,s:OverlayTextStyle/FontWeightTransform,web:overlayTextStyle/FontWeightTransform)String";
			// An event reference: EventRef is followed by the handler type and the camel-case name
			// stylingOverlayText, and the @args entry below names the argument type that
			// EnsureMetadata registers.
			metadata["StylingOverlayTextRef"] = "EventRef:OverlayTextUpdatingEventHandler:stylingOverlayText";
			metadata["StylingOverlayTextRef@args"] = "OverlayTextUpdatingEventArgs";
		}

		/// <summary>
		/// Order matters: the series base type is registered before this one, and EnsureMetadata
		/// must run before context.Register because _metadata is null until its first call.
		/// </summary>
		public static void Register(TypeDescriptionContext context)
		{
			SeriesDescriptionMetadata.Register(context);
			EnsureMetadata(context);
			// The factory lambda builds a new ValueOverlayDescription on each invocation, with
			// every own property at its default.
			context.RegisterDescriptionConstructor("ValueOverlay", () => new ValueOverlayDescription());
			// Runs on every Register call, even when EnsureMetadata returned early because the
			// context had already seen the dictionary.
			context.Register("ValueOverlay", _metadata);
		}
	}
}
#endregion
#region Module Description
namespace Synetors.Controls.Description {

	/// <summary>
	/// Defines the descriptive metadata associated with this class for use by the <see cref="TypeDescriptionContext"/> for serialization of markup with keys corresponding to those used in the markup serialization.
	/// </summary>
	[System.Runtime.CompilerServices.DontHide]
	[System.Runtime.CompilerServices.DontObfuscate]
	public class ValueOverlayDescription : SeriesDescription 
	{
		/// <summary>
		/// Backing fields hold only what was last set: value-type fields start at their defaults
		/// (0, false, default DateTime) and string fields at null until a setter runs.
		/// </summary>
		private System.String _axisRef;
		private System.Double _value;
		private System.DateTime _dateValue;
		private System.Boolean _isAxisAnnotationEnabled;
		private System.String _axisAnnotationFormatLabelRef;
		private System.String _axisAnnotationTextColor;
		private System.String _axisAnnotationBackground;
		private System.Double _axisAnnotationBackgroundCornerRadius;
		private System.Int32 _axisAnnotationInterpolatedValuePrecision;
		private System.String _axisAnnotationOutline;
		private System.Double _axisAnnotationPaddingLeft;
		private System.Double _axisAnnotationPaddingTop;
		private System.Double _axisAnnotationPaddingRight;
		private System.Double _axisAnnotationPaddingBottom;
		private System.Double _axisAnnotationStrokeThickness;
		private System.String _overlayTextLocation;
		private System.Double _overlayTextHorizontalMargin;
		private System.Double _overlayTextVerticalMargin;
		private System.Double _overlayTextHorizontalPadding;
		private System.Double _overlayTextVerticalPadding;
		private System.Double _overlayTextAngle;
		private System.String _overlayTextColor;
		private System.String _overlayTextBackground;
		private System.String _overlayTextBorderColor;
		private System.Double _overlayTextBorderRadius;
		private System.Double _overlayTextBorderThickness;
		private System.Boolean _overlayTextVisible;
		private System.String _overlayText;
		private System.Double _overlayTextColorShift;
		private System.String _overlayTextColorMode;
		private System.Boolean _overlayTextColorMatchLayer;
		private System.Double _overlayTextBackgroundShift;
		private System.String _overlayTextBackgroundMode;
		private System.Boolean _overlayTextBackgroundMatchLayer;
		private System.Double _overlayTextBorderShift;
		private System.String _overlayTextBorderMode;
		private System.Boolean _overlayTextBorderMatchLayer;
		private System.String _overlayTextFontFamily;
		private System.Double _overlayTextFontSize;
		private System.String _overlayTextFontStyle;
		private System.String _overlayTextFontWeight;
		/// <summary>
		/// Backs StylingOverlayTextRef; the field name drops the Ref suffix, but MarkDirty reports
		/// the full property key used in the metadata.
		/// </summary>
		private System.String _stylingOverlayText;
		
		/// <summary>
		/// Returns the same name that ValueOverlayDescriptionMetadata.Register uses as the
		/// registration key, so the description and its metadata are matched by this string.
		/// </summary>
		public override System.String Type
		{
			get
			{
return "ValueOverlay";
			}
		}

		/// <summary>
		/// Sets no fields itself; every property declared here keeps its default until assigned.
		/// </summary>
		public ValueOverlayDescription() : base()
		{
		}

		/// <summary>
		/// ClientName carries the camel-case form of the name, while MarkDirty in the setter uses
		/// the Pascal-case key from FillMetadata.
		/// </summary>
		[System.Runtime.CompilerServices.ClientName(@"axisRef")]
		public System.String AxisRef
		{
			get
			{
				return this._axisRef;
			}

			set
			{
				this._axisRef = value;
				// The value is stored first and then marked; there is no equality check, so
				// assigning the current value again still calls MarkDirty.
				this.MarkDirty("AxisRef"); 
			}
		}

		[System.Runtime.CompilerServices.ClientName(@"value")]
		public System.Double Value
		{
			get
			{
				return this._value;
			}

			set
			{
				// Value and DateValue use separate fields, so setting one neither clears nor marks
				// the other.
				this._value = value;
				this.MarkDirty("Value"); 
			}
		}

		[System.Runtime.CompilerServices.ClientName(@"dateValue")]
		public System.DateTime DateValue
		{
			get
			{
				return this._dateValue;
			}

			set
			{
				this._dateValue = value;
				this.MarkDirty("DateValue"); 
			}
		}

		[System.Runtime.CompilerServices.ClientName(@"isAxisAnnotationEnabled")]
		public System.Boolean IsAxisAnnotationEnabled
		{
			get
			{
				return this._isAxisAnnotationEnabled;
			}

			set
			{
				this._isAxisAnnotationEnabled = value;
				this.MarkDirty("IsAxisAnnotationEnabled"); 
			}
		}

		[System.Runtime.CompilerServices.ClientName(@"axisAnnotationFormatLabelRef")]
		public System.String AxisAnnotationFormatLabelRef
		{
			get
			{
				return this._axisAnnotationFormatLabelRef;
			}

			set
			{
				this._axisAnnotationFormatLabelRef = value;
				this.MarkDirty("AxisAnnotationFormatLabelRef"); 
			}
		}

		[System.Runtime.CompilerServices.ClientName(@"axisAnnotationTextColor")]
		public System.String AxisAnnotationTextColor
		{
			get
			{
				return this._axisAnnotationTextColor;
			}

			set
			{
				this._axisAnnotationTextColor = value;
				this.MarkDirty("AxisAnnotationTextColor"); 
			}
		}

		[System.Runtime.CompilerServices.ClientName(@"axisAnnotationBackground")]
		public System.String AxisAnnotationBackground
		{
			get
			{
				return this._axisAnnotationBackground;
			}

			set
			{
				this._axisAnnotationBackground = value;
				this.MarkDirty("AxisAnnotationBackground"); 
			}
		}

		[System.Runtime.CompilerServices.ClientName(@"axisAnnotationBackgroundCornerRadius")]
		public System.Double AxisAnnotationBackgroundCornerRadius
		{
			get
			{
				return this._axisAnnotationBackgroundCornerRadius;
			}

			set
			{
				this._axisAnnotationBackgroundCornerRadius = value;
				this.MarkDirty("AxisAnnotationBackgroundCornerRadius"); 
			}
		}

		/// <summary>
		/// Stored as given, including zero and negative numbers; no range is enforced here.
		/// </summary>
		[System.Runtime.CompilerServices.ClientName(@"axisAnnotationInterpolatedValuePrecision")]
		public System.Int32 AxisAnnotationInterpolatedValuePrecision
		{
			get
			{
				return this._axisAnnotationInterpolatedValuePrecision;
			}

			set
			{
				this._axisAnnotationInterpolatedValuePrecision = value;
				this.MarkDirty("AxisAnnotationInterpolatedValuePrecision"); 
			}
		}

		[System.Runtime.CompilerServices.ClientName(@"axisAnnotationOutline")]
		public System.String AxisAnnotationOutline
		{
			get
			{
				return this._axisAnnotationOutline;
			}

			set
			{
				this._axisAnnotationOutline = value;
				this.MarkDirty("AxisAnnotationOutline"); 
			}
		}

		[System.Runtime.CompilerServices.ClientName(@"axisAnnotationPaddingLeft")]
		public System.Double AxisAnnotationPaddingLeft
		{
			get
			{
				return this._axisAnnotationPaddingLeft;
			}

			set
			{
				this._axisAnnotationPaddingLeft = value;
				this.MarkDirty("AxisAnnotationPaddingLeft"); 
			}
		}

		[System.Runtime.CompilerServices.ClientName(@"axisAnnotationPaddingTop")]
		public System.Double AxisAnnotationPaddingTop
		{
			get
			{
				return this._axisAnnotationPaddingTop;
			}

			set
			{
				this._axisAnnotationPaddingTop = value;
				this.MarkDirty("AxisAnnotationPaddingTop"); 
			}
		}

		[System.Runtime.CompilerServices.ClientName(@"axisAnnotationPaddingRight")]
		public System.Double AxisAnnotationPaddingRight
		{
			get
			{
				return this._axisAnnotationPaddingRight;
			}

			set
			{
				this._axisAnnotationPaddingRight = value;
				this.MarkDirty("AxisAnnotationPaddingRight"); 
			}
		}

		[System.Runtime.CompilerServices.ClientName(@"axisAnnotationPaddingBottom")]
		public System.Double AxisAnnotationPaddingBottom
		{
			get
			{
				return this._axisAnnotationPaddingBottom;
			}

			set
			{
				this._axisAnnotationPaddingBottom = value;
				this.MarkDirty("AxisAnnotationPaddingBottom"); 
			}
		}

		[System.Runtime.CompilerServices.ClientName(@"axisAnnotationStrokeThickness")]
		public System.Double AxisAnnotationStrokeThickness
		{
			get
			{
				return this._axisAnnotationStrokeThickness;
			}

			set
			{
				this._axisAnnotationStrokeThickness = value;
				this.MarkDirty("AxisAnnotationStrokeThickness"); 
			}
		}

		[System.Runtime.CompilerServices.ClientName(@"overlayTextLocation")]
		public System.String OverlayTextLocation
		{
			get
			{
				return this._overlayTextLocation;
			}

			set
			{
				// Any string is stored, and the names listed under OverlayTextLocation@names are
				// not checked here.
				this._overlayTextLocation = value;
				this.MarkDirty("OverlayTextLocation"); 
			}
		}

		[System.Runtime.CompilerServices.ClientName(@"overlayTextHorizontalMargin")]
		public System.Double OverlayTextHorizontalMargin
		{
			get
			{
				return this._overlayTextHorizontalMargin;
			}

			set
			{
				this._overlayTextHorizontalMargin = value;
				this.MarkDirty("OverlayTextHorizontalMargin"); 
			}
		}

		[System.Runtime.CompilerServices.ClientName(@"overlayTextVerticalMargin")]
		public System.Double OverlayTextVerticalMargin
		{
			get
			{
				return this._overlayTextVerticalMargin;
			}

			set
			{
				this._overlayTextVerticalMargin = value;
				this.MarkDirty("OverlayTextVerticalMargin"); 
			}
		}

		[System.Runtime.CompilerServices.ClientName(@"overlayTextHorizontalPadding")]
		public System.Double OverlayTextHorizontalPadding
		{
			get
			{
				return this._overlayTextHorizontalPadding;
			}

			set
			{
				this._overlayTextHorizontalPadding = value;
				this.MarkDirty("OverlayTextHorizontalPadding"); 
			}
		}

		[System.Runtime.CompilerServices.ClientName(@"overlayTextVerticalPadding")]
		public System.Double OverlayTextVerticalPadding
		{
			get
			{
				return this._overlayTextVerticalPadding;
			}

			set
			{
				this._overlayTextVerticalPadding = value;
				this.MarkDirty("OverlayTextVerticalPadding"); 
			}
		}

		[System.Runtime.CompilerServices.ClientName(@"overlayTextAngle")]
		public System.Double OverlayTextAngle
		{
			get
			{
				return this._overlayTextAngle;
			}

			set
			{
				this._overlayTextAngle = value;
				this.MarkDirty("OverlayTextAngle"); 
			}
		}

		[System.Runtime.CompilerServices.ClientName(@"overlayTextColor")]
		public System.String OverlayTextColor
		{
			get
			{
				return this._overlayTextColor;
			}

			set
			{
				this._overlayTextColor = value;
				this.MarkDirty("OverlayTextColor"); 
			}
		}

		[System.Runtime.CompilerServices.ClientName(@"overlayTextBackground")]
		public System.String OverlayTextBackground
		{
			get
			{
				return this._overlayTextBackground;
			}

			set
			{
				this._overlayTextBackground = value;
				this.MarkDirty("OverlayTextBackground"); 
			}
		}

		[System.Runtime.CompilerServices.ClientName(@"overlayTextBorderColor")]
		public System.String OverlayTextBorderColor
		{
			get
			{
				return this._overlayTextBorderColor;
			}

			set
			{
				this._overlayTextBorderColor = value;
				this.MarkDirty("OverlayTextBorderColor"); 
			}
		}

		[System.Runtime.CompilerServices.ClientName(@"overlayTextBorderRadius")]
		public System.Double OverlayTextBorderRadius
		{
			get
			{
				return this._overlayTextBorderRadius;
			}

			set
			{
				this._overlayTextBorderRadius = value;
				this.MarkDirty("OverlayTextBorderRadius"); 
			}
		}

		[System.Runtime.CompilerServices.ClientName(@"overlayTextBorderThickness")]
		public System.Double OverlayTextBorderThickness
		{
			get
			{
				return this._overlayTextBorderThickness;
			}

			set
			{
				this._overlayTextBorderThickness = value;
				this.MarkDirty("OverlayTextBorderThickness"); 
			}
		}

		[System.Runtime.CompilerServices.ClientName(@"overlayTextVisible")]
		public System.Boolean OverlayTextVisible
		{
			get
			{
				return this._overlayTextVisible;
			}

			set
			{
				// The backing field starts at false, so the text reads as not visible until this
				// setter runs.
				this._overlayTextVisible = value;
				this.MarkDirty("OverlayTextVisible"); 
			}
		}

		[System.Runtime.CompilerServices.ClientName(@"overlayText")]
		public System.String OverlayText
		{
			get
			{
				return this._overlayText;
			}

			set
			{
				this._overlayText = value;
				this.MarkDirty("OverlayText"); 
			}
		}

		[System.Runtime.CompilerServices.ClientName(@"overlayTextColorShift")]
		public System.Double OverlayTextColorShift
		{
			get
			{
				return this._overlayTextColorShift;
			}

			set
			{
				this._overlayTextColorShift = value;
				this.MarkDirty("OverlayTextColorShift"); 
			}
		}

		[System.Runtime.CompilerServices.ClientName(@"overlayTextColorMode")]
		public System.String OverlayTextColorMode
		{
			get
			{
				return this._overlayTextColorMode;
			}

			set
			{
				this._overlayTextColorMode = value;
				this.MarkDirty("OverlayTextColorMode"); 
			}
		}

		[System.Runtime.CompilerServices.ClientName(@"overlayTextColorMatchLayer")]
		public System.Boolean OverlayTextColorMatchLayer
		{
			get
			{
				return this._overlayTextColorMatchLayer;
			}

			set
			{
				this._overlayTextColorMatchLayer = value;
				this.MarkDirty("OverlayTextColorMatchLayer"); 
			}
		}

		[System.Runtime.CompilerServices.ClientName(@"overlayTextBackgroundShift")]
		public System.Double OverlayTextBackgroundShift
		{
			get
			{
				return this._overlayTextBackgroundShift;
			}

			set
			{
				this._overlayTextBackgroundShift = value;
				this.MarkDirty("OverlayTextBackgroundShift"); 
			}
		}

		[System.Runtime.CompilerServices.ClientName(@"overlayTextBackgroundMode")]
		public System.String OverlayTextBackgroundMode
		{
			get
			{
				return this._overlayTextBackgroundMode;
			}

			set
			{
				this._overlayTextBackgroundMode = value;
				this.MarkDirty("OverlayTextBackgroundMode"); 
			}
		}

		[System.Runtime.CompilerServices.ClientName(@"overlayTextBackgroundMatchLayer")]
		public System.Boolean OverlayTextBackgroundMatchLayer
		{
			get
			{
				return this._overlayTextBackgroundMatchLayer;
			}

			set
			{
				this._overlayTextBackgroundMatchLayer = value;
				this.MarkDirty("OverlayTextBackgroundMatchLayer"); 
			}
		}

		[System.Runtime.CompilerServices.ClientName(@"overlayTextBorderShift")]
		public System.Double OverlayTextBorderShift
		{
			get
			{
				return this._overlayTextBorderShift;
			}

			set
			{
				this._overlayTextBorderShift = value;
				this.MarkDirty("OverlayTextBorderShift"); 
			}
		}

		[System.Runtime.CompilerServices.ClientName(@"overlayTextBorderMode")]
		public System.String OverlayTextBorderMode
		{
			get
			{
				return this._overlayTextBorderMode;
			}

			set
			{
				this._overlayTextBorderMode = value;
				this.MarkDirty("OverlayTextBorderMode"); 
			}
		}

		[System.Runtime.CompilerServices.ClientName(@"overlayTextBorderMatchLayer")]
		public System.Boolean OverlayTextBorderMatchLayer
		{
			get
			{
				return this._overlayTextBorderMatchLayer;
			}

			set
			{
				this._overlayTextBorderMatchLayer = value;
				this.MarkDirty("OverlayTextBorderMatchLayer"); 
			}
		}

		/// <summary>
		/// NativeProperty sits only on the four font properties and StylingOverlayTextRef, the same
		/// entries whose metadata carries a tagged prefix or an EventRef.
		/// </summary>
		[System.Runtime.CompilerServices.NativeProperty]
		[System.Runtime.CompilerServices.ClientName(@"overlayTextFontFamily")]
		public System.String OverlayTextFontFamily
		{
			get
			{
				return this._overlayTextFontFamily;
			}

			set
			{
				this._overlayTextFontFamily = value;
				this.MarkDirty("OverlayTextFontFamily"); 
			}
		}

		[System.Runtime.CompilerServices.NativeProperty]
		[System.Runtime.CompilerServices.ClientName(@"overlayTextFontSize")]
		public System.Double OverlayTextFontSize
		{
			get
			{
				return this._overlayTextFontSize;
			}

			set
			{
				this._overlayTextFontSize = value;
				this.MarkDirty("OverlayTextFontSize"); 
			}
		}

		[System.Runtime.CompilerServices.NativeProperty]
		[System.Runtime.CompilerServices.ClientName(@"overlayTextFontStyle")]
		public System.String OverlayTextFontStyle
		{
			get
			{
				return this._overlayTextFontStyle;
			}

			set
			{
				this._overlayTextFontStyle = value;
				this.MarkDirty("OverlayTextFontStyle"); 
			}
		}

		[System.Runtime.CompilerServices.NativeProperty]
		[System.Runtime.CompilerServices.ClientName(@"overlayTextFontWeight")]
		public System.String OverlayTextFontWeight
		{
			get
			{
				return this._overlayTextFontWeight;
			}

			set
			{
				this._overlayTextFontWeight = value;
				this.MarkDirty("OverlayTextFontWeight"); 
			}
		}

		[System.Runtime.CompilerServices.NativeProperty]
		[System.Runtime.CompilerServices.ClientName(@"stylingOverlayTextRef")]
		public System.String StylingOverlayTextRef
		{
			get
			{
				return this._stylingOverlayText;
			}

			set
			{
				this._stylingOverlayText = value;
				// Marks StylingOverlayTextRef, the metadata key, not the name of the backing
				// field.
				this.MarkDirty("StylingOverlayTextRef"); 
			}
		}

	}
}
#endregion

namespace Synetors.Controls.Description {

	/// <summary>
	/// Entry point for registering this type; it adds nothing beyond forwarding, so the base-first
	/// order of the metadata Register applies unchanged.
	/// </summary>
	[System.Runtime.CompilerServices.SwiftExposedToObjC]
	[System.Runtime.CompilerServices.DontObfuscate]
	public class ValueOverlayDescriptionModule	{
		public static void Register(TypeDescriptionContext context)
		{
			ValueOverlayDescriptionMetadata.Register(context);
		}
	}

}
