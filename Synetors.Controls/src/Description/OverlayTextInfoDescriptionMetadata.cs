/*
 * Builds the type table for OverlayTextInfo. Doubles are typed Number:double, visibility is
 * Boolean, text is String and colours are Brush. The three mode properties and TextLocation are
 * string-backed enum types, each with an "@names" companion listing its names separated by
 * semicolons. No base type is filled or registered first. The dictionary is created once, shared
 * by every context, and registered with a constructor under OverlayTextInfo.
 */
using System;
using System.Collections.Generic;


namespace Synetors.Controls.Description
{
	public class OverlayTextInfoDescriptionMetadata
	{
		private static Dictionary<string, string> _metadata;
		
		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				FillMetadata(_metadata);
			}
			
			if (context.HasMetadata(_metadata))
			{
				return;
			}
			
			context.MarkSeen(_metadata);
		}
		
		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			metadata["HorizontalMargin"] = "Number:double";
			metadata["HorizontalPadding"] = "Number:double";
			metadata["VerticalPadding"] = "Number:double";
			metadata["VerticalMargin"] = "Number:double";
			metadata["BorderRadius"] = "Number:double";
			metadata["BorderThickness"] = "Number:double";
			metadata["BorderShift"] = "Number:double";
			metadata["BackgroundShift"] = "Number:double";
			metadata["TextColorShift"] = "Number:double";
			// BorderMode, BackgroundMode and TextColorMode share one enum type and one five-name
			// list; keep the three lists identical when editing any of them.
			metadata["BorderMode"] = "ExportedType:string:AnnotationAppearanceMode";
			metadata["BorderMode@names"] = "Auto;BrightnessShift;SaturationShift;DashPattern;OpacityShift";
			metadata["BackgroundMode"] = "ExportedType:string:AnnotationAppearanceMode";
			metadata["BackgroundMode@names"] = "Auto;BrightnessShift;SaturationShift;DashPattern;OpacityShift";
			metadata["TextColorMode"] = "ExportedType:string:AnnotationAppearanceMode";
			metadata["TextColorMode@names"] = "Auto;BrightnessShift;SaturationShift;DashPattern;OpacityShift";
			metadata["TextContent"] = "String";
			metadata["TextAngle"] = "Number:double";
			metadata["TextVisible"] = "Boolean";
			metadata["TextLocation"] = "ExportedType:string:OverlayTextLocation";
			// Nineteen names, from Auto through Hidden; the TextLocation setter in
			// OverlayTextInfoDescription does not check a value against them.
			metadata["TextLocation@names"] = "Auto;InsideMiddleCenter;InsideMiddleLeft;InsideMiddleRight;InsideTopLeft;InsideTopCenter;InsideTopRight;InsideBottomLeft;InsideBottomCenter;InsideBottomRight;OutsideTopLeft;OutsideTopCenter;OutsideTopRight;OutsideMiddleLeft;OutsideMiddleRight;OutsideBottomLeft;OutsideBottomCenter;OutsideBottomRight;Hidden";
			metadata["TextColor"] = "Brush";
			metadata["Background"] = "Brush";
			metadata["BorderStroke"] = "Brush";
			metadata["ShapeBrush"] = "Brush";
			metadata["ShapeOutline"] = "Brush";
		}

		public static void Register(TypeDescriptionContext context)
		{
			
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("OverlayTextInfo", () =>
            {
                return new OverlayTextInfoDescription();
            });
			// Runs after EnsureMetadata, so _metadata is never null at this point.
			context.Register("OverlayTextInfo", _metadata);
		}
	}
}
