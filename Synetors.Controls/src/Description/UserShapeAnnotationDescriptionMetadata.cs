/*
 * Builds and registers the property table for shape annotations. The table maps each property name
 * to a type descriptor, with extra "@names" entries listing the allowed values for string-backed
 * choice types. FillMetadata copies in the axis-annotation entries first and then adds its own,
 * and the slice and strip tables in turn start from it. Register runs the axis-annotation
 * registration, builds this table once into a static field, hands it to the context and registers
 * it under "UserShapeAnnotation".
 */
#pragma warning disable 1591
namespace Synetors.Controls.Description
{
    using System;
    using System.Collections.Generic;
    public class UserShapeAnnotationDescriptionMetadata
    {
        /// <summary>
        /// Built on first use and kept for the life of the process, so every TypeDescriptionContext
        /// receives the same dictionary instance.
        /// </summary>
        private static Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            // Only the first call fills the table. Later calls, for any context, reuse it without
            // calling FillMetadata again.
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }
            // The per-context check is separate from the static cache. The table may already exist
            // while a new context has not yet reported it, and in that case MarkSeen is called for
            // that context.
            if (context.HasMetadata(_metadata))
            {
                return;
            }
            context.MarkSeen(_metadata);
        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            // Base entries go in first. Because entries are written with the indexer, a key set
            // again below replaces the base value rather than throwing as Add would.
            Synetors.Controls.Description.UserAxisAnnotationDescriptionMetadata.FillMetadata(metadata);
            metadata["ValueDisplayMode"] = "ExportedType:string:DataAnnotationDisplayMode";
            // Choice properties use two keys. The property name maps to ExportedType:string:
            // followed by a type name, and the name plus @names maps to the semicolon-separated
            // allowed values, seven in this case.
            metadata["ValueDisplayMode@names"] = "Auto;DataValue;DataLabel;AxisValue;PixelValue;WindowValue;Hidden";
            metadata["ShapeBackground"] = "Brush";
            metadata["ShapeOutline"] = "Brush";
            metadata["ShapeThickness"] = "Number:double";
            metadata["OverlayText"] = "String";
            metadata["OverlayTextLocation"] = "ExportedType:string:OverlayTextLocation";
            metadata["OverlayTextLocation@names"] = "Auto;InsideMiddleCenter;InsideMiddleLeft;InsideMiddleRight;InsideTopLeft;InsideTopCenter;InsideTopRight;InsideBottomLeft;InsideBottomCenter;InsideBottomRight;OutsideTopLeft;OutsideTopCenter;OutsideTopRight;OutsideMiddleLeft;OutsideMiddleRight;OutsideBottomLeft;OutsideBottomCenter;OutsideBottomRight;Hidden";
            metadata["OverlayTextHorizontalMargin"] = "Number:double";
            metadata["OverlayTextVerticalMargin"] = "Number:double";
            metadata["OverlayTextHorizontalPadding"] = "Number:double";
            metadata["OverlayTextVerticalPadding"] = "Number:double";
            metadata["OverlayTextAngle"] = "Number:double";
            metadata["OverlayTextColor"] = "Brush";
            metadata["OverlayTextColorShift"] = "Number:double";
            metadata["OverlayTextColorMode"] = "ExportedType:string:AnnotationAppearanceMode";
            metadata["OverlayTextColorMode@names"] = "Auto;BrightnessShift;SaturationShift;DashPattern;OpacityShift";
            metadata["OverlayTextBackground"] = "Brush";
            metadata["OverlayTextBackgroundShift"] = "Number:double";
            metadata["OverlayTextBackgroundMode"] = "ExportedType:string:AnnotationAppearanceMode";
            metadata["OverlayTextBackgroundMode@names"] = "Auto;BrightnessShift;SaturationShift;DashPattern;OpacityShift";
            metadata["OverlayTextBorderColor"] = "Brush";
            metadata["OverlayTextBorderRadius"] = "Number:double";
            metadata["OverlayTextBorderThickness"] = "Number:double";
            metadata["OverlayTextBorderShift"] = "Number:double";
            metadata["OverlayTextBorderMode"] = "ExportedType:string:AnnotationAppearanceMode";
            metadata["OverlayTextBorderMode@names"] = "Auto;BrightnessShift;SaturationShift;DashPattern;OpacityShift";
            metadata["OverlayTextVisible"] = "Boolean";
            // The four font entries put a parenthesized, comma-separated list of prefix:target
            // pairs before the type, and some targets end in a /Transform step. Family and size
            // include an xam: pair, while style and weight use p: instead and map wf: to
            // OverlayTextTextStyle.
            metadata["OverlayTextFontFamily"] = "(w:OverlayTextFontFamily/FontFamilyTransform,s:OverlayTextStyle/FontFamilyTransform,xam:OverlayTextFontFamily,wf:OverlayTextFontFamily,web:overlayTextStyle/FontFamilyTransform)String";
            metadata["OverlayTextFontSize"] = "(w:OverlayTextFontSize,s:OverlayTextStyle/FontSizeTransform,xam:OverlayTextFontSize,wf:OverlayTextFontSize,web:overlayTextStyle/FontSizeTransform)Number:double";
            metadata["OverlayTextFontStyle"] = "(w:OverlayTextFontStyle/FontStyleTransform,p:OverlayTextFontStyle/FontStyleTransform,wf:OverlayTextTextStyle/FontStyleTransform,s:OverlayTextStyle/FontStyleTransform,web:overlayTextStyle/FontStyleTransform)String";
            metadata["OverlayTextFontWeight"] = "(w:OverlayTextFontWeight/FontWeightTransform,p:OverlayTextFontWeight/FontWeightTransform,wf:OverlayTextTextStyle/FontWeightTransform,s:OverlayTextStyle/FontWeightTransform,web:overlayTextStyle/FontWeightTransform)String";
        }

        public static void Register(TypeDescriptionContext context) {
            // The axis-annotation registration runs before this type's own table is checked and
            // registered.
            Synetors.Controls.Description.UserAxisAnnotationDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            // Registered without a description constructor, because UserShapeAnnotationDescription
            // is abstract.
            context.Register("UserShapeAnnotation", _metadata);
        }
    }
}
#pragma warning restore 1591
