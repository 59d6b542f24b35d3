/*
 * Builds a static string-to-string table describing the InputGroup type's members and registers it
 * with a TypeDescriptionContext. Register first calls EnsureMetadata, which fills the static
 * _metadata through FillMetadata on first use and marks it seen in the context. Register then adds
 * a constructor for InputGroupDescription and the table, both under the name "InputGroup". Each
 * key is a member name, or a name with an "@names" suffix. Each value is a type tag such as
 * "Number:double" or "Brush", sometimes preceded by a parenthesized list of names.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Synetors.Controls.Interactions;
using Synetors.Controls.Interactions.Primitives;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// Generates code describing properties and methods for InputGroupDescription
	/// </summary>
	public class InputGroupDescriptionMetadata 
	{
		/// <summary>
		/// Null until the first EnsureMetadata call. After that it holds the one table used by
		/// every later call, since it is static and nothing in this class resets it.
		/// </summary>
		private static Dictionary<string, string> _metadata;
		/// <summary>
		/// Precondition for Register: once this returns, _metadata is non-null. The seen-check only
		/// decides whether MarkSeen runs; it does not stop the caller from registering afterwards.
		/// </summary>
		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			// Lazy build: only the first call pays the fill cost, and a second context reuses the
			// already filled dictionary.
			if (_metadata == null)
            {
				_metadata = new Dictionary<string, string>();
				// FillMetadata writes through the indexer, so a key assigned twice keeps its last
				// value and raises no duplicate-key exception; starting from an empty dictionary
				// yields exactly the listed keys.
				InputGroupDescriptionMetadata.FillMetadata(_metadata);
			}
			
			// The context is queried by dictionary instance. For example, if Register is called
			// twice on one context, the first call marks the table and the second returns here
			// without marking again.
			if (context.HasMetadata(_metadata))
            {
				return;
			}
			
			// Records the table in the context so that the HasMetadata check above is true on the
			// next call with the same context.
			context.MarkSeen(_metadata);
			
		}

		
		/// <summary>
		/// Fills the caller's dictionary in place and returns nothing; keys with the same names are
		/// overwritten and any other keys are left as they were.
		/// </summary>
		internal static void FillMetadata(Dictionary<string,string> metadata)
        {
			
			// type info
			
			metadata["__qualifiedNameTS"] = "String:XInputGroup";
			
			// properties
			
			metadata["DisplayType"] = "ExportedType:string:InputGroupDisplayType";
			// A key with the "@names" suffix holds semicolon-separated names for the enumerated
			// type in the entry above. Here there are four names, Line, Box, Border and Search,
			// each matching one of the LineType, BoxType, BorderType and SearchType prefixed
			// blocks below.
			metadata["DisplayType@names"] = "Line;Box;Border;Search";
			metadata["Density"] = "ExportedType:string:ControlDisplayDensity";
			// Density and ActualDensity name the same ControlDisplayDensity type and carry
			// identical five-name lists, so changing one list without the other leaves the two
			// entries disagreeing.
			metadata["Density@names"] = "Auto;Comfortable;Cosy;Compact;Minimal";
			metadata["ActualDensity"] = "ExportedType:string:ControlDisplayDensity";
			metadata["ActualDensity@names"] = "Auto;Comfortable;Cosy;Compact;Minimal";			
			metadata["BaseTheme"] = "ExportedType:string:BaseControlTheme";
			// Splitting this value on semicolons gives seven names for BaseControlTheme.
			metadata["BaseTheme@names"] = "Default;DenaliLight;MaterialLight;SlingshotLight;SlingshotDark;RevealLight;RevealDark";
			// Each Actual-prefixed entry from here to ActualBackgroundColor has an unprefixed
			// counterpart later in the table with the same type tag, for example ActualBorderWidth
			// and BorderWidth.
			metadata["ActualBorderColor"] = "Brush";
			metadata["ActualFocusBorderColor"] = "Brush";
			metadata["ActualBorderWidth"] = "Number:double";
			metadata["ActualFocusBorderWidth"] = "Number:double";
			// Corner radius is flattened into four double-valued keys. The parenthesized prefix
			// pairs a dotted path on ActualCornerRadius with the flat key, for example
			// ActualCornerRadius.BottomRight with ActualCornerRadiusBottomRight, and the type tag
			// follows the closing parenthesis.
			metadata["ActualCornerRadiusBottomRight"] = "(w:ActualCornerRadius.BottomRight,p:ActualCornerRadiusBottomRight)Number:double";
			metadata["ActualCornerRadiusBottomLeft"] = "(w:ActualCornerRadius.BottomLeft,p:ActualCornerRadiusBottomLeft)Number:double";
			metadata["ActualCornerRadiusTopLeft"] = "(w:ActualCornerRadius.TopLeft,p:ActualCornerRadiusTopLeft)Number:double";
			metadata["ActualCornerRadiusTopRight"] = "(w:ActualCornerRadius.TopRight,p:ActualCornerRadiusTopRight)Number:double";
			// Padding is flattened the same way, with one key per side, each carrying its dotted
			// ActualContentPadding path.
			metadata["ActualContentPaddingBottom"] = "(w:ActualContentPadding.Bottom,p:ActualContentPaddingBottom)Number:double";
			metadata["ActualContentPaddingLeft"] = "(w:ActualContentPadding.Left,p:ActualContentPaddingLeft)Number:double";
			metadata["ActualContentPaddingRight"] = "(w:ActualContentPadding.Right,p:ActualContentPaddingRight)Number:double";
			metadata["ActualContentPaddingTop"] = "(w:ActualContentPadding.Top,p:ActualContentPaddingTop)Number:double";
			metadata["ActualUnderlineWidth"] = "Number:double";
			metadata["ActualUnderlineRippleWidth"] = "Number:double";
			metadata["ActualHoverUnderlineWidth"] = "Number:double";
			metadata["ActualUnderlineColor"] = "Brush";
			metadata["ActualUnderlineRippleColor"] = "Brush";
			metadata["ActualHoverUnderlineColor"] = "Brush";
			metadata["ActualFocusUnderlineColor"] = "Brush";
			metadata["ActualUnderlineOpacity"] = "Number:double";
			metadata["ActualHoverUnderlineOpacity"] = "Number:double";
			metadata["ActualFocusUnderlineOpacity"] = "Number:double";
			metadata["ActualFocusUnderlineRippleOpacity"] = "Number:double";
			metadata["ActualUnderlineRippleOpacity"] = "Number:double";
			metadata["ActualBackgroundColor"] = "Brush";
			metadata["BorderWidth"] = "Number:double";
			metadata["FocusBorderWidth"] = "Number:double";
			metadata["BorderColor"] = "Brush";
			metadata["CornerRadiusBottomRight"] = "(w:CornerRadius.BottomRight,p:CornerRadiusBottomRight)Number:double";
			metadata["CornerRadiusBottomLeft"] = "(w:CornerRadius.BottomLeft,p:CornerRadiusBottomLeft)Number:double";
			metadata["CornerRadiusTopLeft"] = "(w:CornerRadius.TopLeft,p:CornerRadiusTopLeft)Number:double";
			metadata["CornerRadiusTopRight"] = "(w:CornerRadius.TopRight,p:CornerRadiusTopRight)Number:double";
			metadata["ContentPaddingBottom"] = "(w:ContentPadding.Bottom,p:ContentPaddingBottom)Number:double";
			metadata["ContentPaddingLeft"] = "(w:ContentPadding.Left,p:ContentPaddingLeft)Number:double";
			metadata["ContentPaddingRight"] = "(w:ContentPadding.Right,p:ContentPaddingRight)Number:double";
			metadata["ContentPaddingTop"] = "(w:ContentPadding.Top,p:ContentPaddingTop)Number:double";
			metadata["UnderlineWidth"] = "Number:double";
			metadata["UnderlineRippleWidth"] = "Number:double";
			metadata["HoverUnderlineWidth"] = "Number:double";
			metadata["UnderlineColor"] = "Brush";
			metadata["UnderlineRippleColor"] = "Brush";
			metadata["HoverUnderlineColor"] = "Brush";
			metadata["FocusUnderlineColor"] = "Brush";
			metadata["UnderlineOpacity"] = "Number:double";
			metadata["HoverUnderlineOpacity"] = "Number:double";
			metadata["FocusUnderlineOpacity"] = "Number:double";
			metadata["FocusUnderlineRippleOpacity"] = "Number:double";
			metadata["UnderlineRippleOpacity"] = "Number:double";
			metadata["BackgroundColor"] = "Brush";
			// The four prefixed blocks, LineType here followed by BoxType, BorderType and
			// SearchType, list the same 25 suffixes in the same order with the same type tags. A
			// prefix plus a suffix therefore finds an entry for every name in DisplayType@names.
			metadata["LineTypeBorderWidth"] = "Number:double";
			metadata["LineTypeFocusBorderWidth"] = "Number:double";
			metadata["LineTypeFocusBorderColor"] = "Brush";
			metadata["LineTypeBorderColor"] = "Brush";
			// The dotted path here uses LineTypeCornerRadius, so each display type has its own
			// compound radius rather than sharing CornerRadius.
			metadata["LineTypeCornerRadiusBottomRight"] = "(w:LineTypeCornerRadius.BottomRight,p:LineTypeCornerRadiusBottomRight)Number:double";
			metadata["LineTypeCornerRadiusBottomLeft"] = "(w:LineTypeCornerRadius.BottomLeft,p:LineTypeCornerRadiusBottomLeft)Number:double";
			metadata["LineTypeCornerRadiusTopLeft"] = "(w:LineTypeCornerRadius.TopLeft,p:LineTypeCornerRadiusTopLeft)Number:double";
			metadata["LineTypeCornerRadiusTopRight"] = "(w:LineTypeCornerRadius.TopRight,p:LineTypeCornerRadiusTopRight)Number:double";
			metadata["LineTypeContentPaddingBottom"] = "(w:LineTypeContentPadding.Bottom,p:LineTypeContentPaddingBottom)Number:double";
			metadata["LineTypeContentPaddingLeft"] = "(w:LineTypeContentPadding.Left,p:LineTypeContentPaddingLeft)Number:double";
			metadata["LineTypeContentPaddingRight"] = "(w:LineTypeContentPadding.Right,p:LineTypeContentPaddingRight)Number:double";
			metadata["LineTypeContentPaddingTop"] = "(w:LineTypeContentPadding.Top,p:LineTypeContentPaddingTop)Number:double";
			metadata["LineTypeUnderlineWidth"] = "Number:double";
			metadata["LineTypeUnderlineRippleWidth"] = "Number:double";
			metadata["LineTypeHoverUnderlineWidth"] = "Number:double";
			metadata["LineTypeUnderlineColor"] = "Brush";
			metadata["LineTypeUnderlineRippleColor"] = "Brush";
			metadata["LineTypeHoverUnderlineColor"] = "Brush";
			metadata["LineTypeFocusUnderlineColor"] = "Brush";
			metadata["LineTypeUnderlineOpacity"] = "Number:double";
			metadata["LineTypeHoverUnderlineOpacity"] = "Number:double";
			metadata["LineTypeFocusUnderlineOpacity"] = "Number:double";
			metadata["LineTypeFocusUnderlineRippleOpacity"] = "Number:double";
			metadata["LineTypeUnderlineRippleOpacity"] = "Number:double";
			metadata["LineTypeBackgroundColor"] = "Brush";
			// BoxType block; it mirrors the LineType block entry for entry.
			metadata["BoxTypeBorderWidth"] = "Number:double";
			metadata["BoxTypeFocusBorderWidth"] = "Number:double";
			metadata["BoxTypeFocusBorderColor"] = "Brush";
			metadata["BoxTypeBorderColor"] = "Brush";
			metadata["BoxTypeCornerRadiusBottomRight"] = "(w:BoxTypeCornerRadius.BottomRight,p:BoxTypeCornerRadiusBottomRight)Number:double";
			metadata["BoxTypeCornerRadiusBottomLeft"] = "(w:BoxTypeCornerRadius.BottomLeft,p:BoxTypeCornerRadiusBottomLeft)Number:double";
			metadata["BoxTypeCornerRadiusTopLeft"] = "(w:BoxTypeCornerRadius.TopLeft,p:BoxTypeCornerRadiusTopLeft)Number:double";
			metadata["BoxTypeCornerRadiusTopRight"] = "(w:BoxTypeCornerRadius.TopRight,p:BoxTypeCornerRadiusTopRight)Number:double";
			metadata["BoxTypeContentPaddingBottom"] = "(w:BoxTypeContentPadding.Bottom,p:BoxTypeContentPaddingBottom)Number:double";
			metadata["BoxTypeContentPaddingLeft"] = "(w:BoxTypeContentPadding.Left,p:BoxTypeContentPaddingLeft)Number:double";
			metadata["BoxTypeContentPaddingRight"] = "(w:BoxTypeContentPadding.Right,p:BoxTypeContentPaddingRight)Number:double";
			metadata["BoxTypeContentPaddingTop"] = "(w:BoxTypeContentPadding.Top,p:BoxTypeContentPaddingTop)Number:double";
			metadata["BoxTypeUnderlineWidth"] = "Number:double";
			metadata["BoxTypeUnderlineRippleWidth"] = "Number:double";
			metadata["BoxTypeHoverUnderlineWidth"] = "Number:double";
			metadata["BoxTypeUnderlineColor"] = "Brush";
			metadata["BoxTypeUnderlineRippleColor"] = "Brush";
			metadata["BoxTypeHoverUnderlineColor"] = "Brush";
			metadata["BoxTypeFocusUnderlineColor"] = "Brush";
			metadata["BoxTypeUnderlineOpacity"] = "Number:double";
			metadata["BoxTypeHoverUnderlineOpacity"] = "Number:double";
			metadata["BoxTypeFocusUnderlineOpacity"] = "Number:double";
			metadata["BoxTypeFocusUnderlineRippleOpacity"] = "Number:double";
			metadata["BoxTypeUnderlineRippleOpacity"] = "Number:double";
			metadata["BoxTypeBackgroundColor"] = "Brush";
			// BorderType block; it mirrors the LineType block entry for entry.
			metadata["BorderTypeBorderWidth"] = "Number:double";
			metadata["BorderTypeFocusBorderWidth"] = "Number:double";
			metadata["BorderTypeFocusBorderColor"] = "Brush";
			metadata["BorderTypeBorderColor"] = "Brush";
			metadata["BorderTypeCornerRadiusBottomRight"] = "(w:BorderTypeCornerRadius.BottomRight,p:BorderTypeCornerRadiusBottomRight)Number:double";
			metadata["BorderTypeCornerRadiusBottomLeft"] = "(w:BorderTypeCornerRadius.BottomLeft,p:BorderTypeCornerRadiusBottomLeft)Number:double";
			metadata["BorderTypeCornerRadiusTopLeft"] = "(w:BorderTypeCornerRadius.TopLeft,p:BorderTypeCornerRadiusTopLeft)Number:double";
			metadata["BorderTypeCornerRadiusTopRight"] = "(w:BorderTypeCornerRadius.TopRight,p:BorderTypeCornerRadiusTopRight)Number:double";
			metadata["BorderTypeContentPaddingBottom"] = "(w:BorderTypeContentPadding.Bottom,p:BorderTypeContentPaddingBottom)Number:double";
			metadata["BorderTypeContentPaddingLeft"] = "(w:BorderTypeContentPadding.Left,p:BorderTypeContentPaddingLeft)Number:double";
			metadata["BorderTypeContentPaddingRight"] = "(w:BorderTypeContentPadding.Right,p:BorderTypeContentPaddingRight)Number:double";
			metadata["BorderTypeContentPaddingTop"] = "(w:BorderTypeContentPadding.Top,p:BorderTypeContentPaddingTop)Number:double";
			metadata["BorderTypeUnderlineWidth"] = "Number:double";
			metadata["BorderTypeUnderlineRippleWidth"] = "Number:double";
			metadata["BorderTypeHoverUnderlineWidth"] = "Number:double";
			metadata["BorderTypeUnderlineColor"] = "Brush";
			metadata["BorderTypeUnderlineRippleColor"] = "Brush";
			metadata["BorderTypeHoverUnderlineColor"] = "Brush";
			metadata["BorderTypeFocusUnderlineColor"] = "Brush";
			metadata["BorderTypeUnderlineOpacity"] = "Number:double";
			metadata["BorderTypeHoverUnderlineOpacity"] = "Number:double";
			metadata["BorderTypeFocusUnderlineOpacity"] = "Number:double";
			metadata["BorderTypeFocusUnderlineRippleOpacity"] = "Number:double";
			metadata["BorderTypeUnderlineRippleOpacity"] = "Number:double";
			metadata["BorderTypeBackgroundColor"] = "Brush";
			// SearchType block; it mirrors the LineType block entry for entry.
			metadata["SearchTypeBorderWidth"] = "Number:double";
			metadata["SearchTypeFocusBorderWidth"] = "Number:double";
			metadata["SearchTypeFocusBorderColor"] = "Brush";
			metadata["SearchTypeBorderColor"] = "Brush";
			metadata["SearchTypeCornerRadiusBottomRight"] = "(w:SearchTypeCornerRadius.BottomRight,p:SearchTypeCornerRadiusBottomRight)Number:double";
			metadata["SearchTypeCornerRadiusBottomLeft"] = "(w:SearchTypeCornerRadius.BottomLeft,p:SearchTypeCornerRadiusBottomLeft)Number:double";
			metadata["SearchTypeCornerRadiusTopLeft"] = "(w:SearchTypeCornerRadius.TopLeft,p:SearchTypeCornerRadiusTopLeft)Number:double";
			metadata["SearchTypeCornerRadiusTopRight"] = "(w:SearchTypeCornerRadius.TopRight,p:SearchTypeCornerRadiusTopRight)Number:double";
			metadata["SearchTypeContentPaddingBottom"] = "(w:SearchTypeContentPadding.Bottom,p:SearchTypeContentPaddingBottom)Number:double";
			metadata["SearchTypeContentPaddingLeft"] = "(w:SearchTypeContentPadding.Left,p:SearchTypeContentPaddingLeft)Number:double";
			metadata["SearchTypeContentPaddingRight"] = "(w:SearchTypeContentPadding.Right,p:SearchTypeContentPaddingRight)Number:double";
			metadata["SearchTypeContentPaddingTop"] = "(w:SearchTypeContentPadding.Top,p:SearchTypeContentPaddingTop)Number:double";
			metadata["SearchTypeUnderlineWidth"] = "Number:double";
			metadata["SearchTypeUnderlineRippleWidth"] = "Number:double";
			metadata["SearchTypeHoverUnderlineWidth"] = "Number:double";
			metadata["SearchTypeUnderlineColor"] = "Brush";
			metadata["SearchTypeUnderlineRippleColor"] = "Brush";
			metadata["SearchTypeHoverUnderlineColor"] = "Brush";
			metadata["SearchTypeFocusUnderlineColor"] = "Brush";
			metadata["SearchTypeUnderlineOpacity"] = "Number:double";
			metadata["SearchTypeHoverUnderlineOpacity"] = "Number:double";
			metadata["SearchTypeFocusUnderlineOpacity"] = "Number:double";
			metadata["SearchTypeFocusUnderlineRippleOpacity"] = "Number:double";
			metadata["SearchTypeUnderlineRippleOpacity"] = "Number:double";
			metadata["SearchTypeBackgroundColor"] = "Brush";
            // State flags use the plain "Boolean" tag with no parenthesized prefix.
            // ActualIsExpanded below pairs with IsExpanded in the same way the Actual style
            // entries pair with their unprefixed ones.
            metadata["IsExpanded"] = "Boolean";
            metadata["IsHovered"] = "Boolean";
            metadata["IsFocused"] = "Boolean";
			metadata["ActualIsExpanded"] = "Boolean";
			// FocusBorderColor is the counterpart of ActualFocusBorderColor even though it sits
			// outside the unprefixed style block; its position does not affect lookup by key.
			metadata["FocusBorderColor"] = "Brush";
			metadata["Id"] = "String";
			// The key is Disabled while the prefix names IsDisabled three times, under w, xam and
			// p. This differs from the corner and padding entries, where the p name equals the
			// key.
			metadata["Disabled"] = "(w:IsDisabled,xam:IsDisabled,p:IsDisabled)Boolean";

			
			// collections
			
			metadata["Inputs"] = "Collection:InputGroupItem:InputGroupInputCollection:InputGroupItem";
			
			

		}
		
		/// <summary>
		/// Registers created Description instances from this module with the context environment
		/// </summary>
		public static void Register(TypeDescriptionContext context)
        {
			// This must run before the Register call below: on the first call it is what makes
			// _metadata non-null, so reversing the order would pass null to context.Register.
			InputGroupDescriptionMetadata.EnsureMetadata(context);
			// Registers a factory rather than an instance; each invocation of the lambda builds a
			// new InputGroupDescription.
			context.RegisterDescriptionConstructor("InputGroup", () => new InputGroupDescription());			
			// The same static dictionary instance is passed on every call, to every context.
			context.Register("InputGroup", _metadata);
		}
	}
}
