/*
 * Builds the property-type table for the crosshair layer description and registers it with a
 * TypeDescriptionContext. Register first registers the annotation layer base. EnsureMetadata then
 * fills one static dictionary, once, starting from the base entries, and marks it seen on the
 * context unless the context already holds it. Last, the type name is bound to a factory that
 * creates CrosshairLayerDescription and to that same dictionary.
 */
using System.Collections.Generic;

namespace Synetors.Controls.Description {
    /// <summary>
    /// Describes: The data visualization layer for displaying crosshair lines and annotations.
    /// </summary>
    public class CrosshairLayerDescriptionMetadata
    {
        static CrosshairLayerDescriptionMetadata()
        {
        }

        /// <summary>
        /// Stays null until the first EnsureMetadata call, then is reused, so every Register call
        /// passes the same dictionary instance to its context.
        /// </summary>
        private static Dictionary<string, string> _metadata;
        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            // The null check means FillMetadata runs only on the first call; later calls, even
            // with a different context, skip straight to the seen check.
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                CrosshairLayerDescriptionMetadata.FillMetadata(_metadata);
            }
            // If the context reports that it already has this dictionary, MarkSeen is skipped.
            if ( context.HasMetadata(_metadata) ) {
                return;
            }
            context.MarkSeen(_metadata);
        }

        /// <summary>
        /// Keys are the property names of CrosshairLayerDescription and values are their type
        /// descriptors. Base entries are written first, so any key set below overwrites an
        /// inherited entry with the same name.
        /// </summary>
        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            AnnotationLayerDescriptionMetadata.FillMetadata(metadata);
            metadata["HorizontalLineStroke"] = "Brush";
            metadata["VerticalLineStroke"] = "Brush";
            metadata["TargetSeriesName"] = "String";
            metadata["TargetSeriesRef"] = "(w:TargetSeries,p:TargetSeries)DataRef::object";
            metadata["UseInterpolation"] = "Boolean";
            metadata["IsAxisAnnotationEnabled"] = "Boolean";
            metadata["XAxisAnnotationTextColor"] = "Brush";
            metadata["XAxisAnnotationBackground"] = "Brush";
            metadata["XAxisAnnotationBackgroundCornerRadius"] = "Number:double";
            metadata["XAxisAnnotationInterpolatedValuePrecision"] = "Number:int";
            metadata["XAxisAnnotationOutline"] = "Brush";
            metadata["XAxisAnnotationPaddingLeft"] = "Number:double";
            metadata["XAxisAnnotationPaddingTop"] = "Number:double";
            metadata["XAxisAnnotationPaddingRight"] = "Number:double";
            metadata["XAxisAnnotationPaddingBottom"] = "Number:double";
            metadata["YAxisAnnotationPaddingLeft"] = "Number:double";
            metadata["YAxisAnnotationPaddingTop"] = "Number:double";
            metadata["YAxisAnnotationPaddingRight"] = "Number:double";
            metadata["YAxisAnnotationPaddingBottom"] = "Number:double";
            metadata["XAxisAnnotationStrokeThickness"] = "Number:double";
            metadata["YAxisAnnotationTextColor"] = "Brush";
            metadata["YAxisAnnotationBackground"] = "Brush";
            metadata["YAxisAnnotationBackgroundCornerRadius"] = "Number:double";
            metadata["YAxisAnnotationInterpolatedValuePrecision"] = "Number:int";
            metadata["YAxisAnnotationOutline"] = "Brush";
            metadata["YAxisAnnotationStrokeThickness"] = "Number:double";
            // The property is a plain string, and the matching @names key lists its allowed names,
            // separated by semicolons.
            metadata["VerticalLineVisibility"] = "ExportedType:string:Visibility";
            metadata["VerticalLineVisibility@names"] = "Visible;Collapsed";
            metadata["HorizontalLineVisibility"] = "ExportedType:string:Visibility";
            metadata["HorizontalLineVisibility@names"] = "Visible;Collapsed";
            metadata["SkipUnknownValues"] = "Boolean";
            metadata["SkipAxisAnnotationOnZeroValueFragments"] = "Boolean";
            metadata["SkipAxisAnnotationOnInvalidData"] = "Boolean";
            // The key keeps the Ref suffix of the public property name, even though the backing
            // field in the description class has no such suffix.
            metadata["XAxisAnnotationFormatLabelRef"] = "EventRef:AxisFormatLabelHandler:xAxisAnnotationFormatLabel";
            metadata["YAxisAnnotationFormatLabelRef"] = "EventRef:AxisFormatLabelHandler:yAxisAnnotationFormatLabel";
        }

        /// <summary>
        /// Register the CrosshairLayer type with a TypeDescriptionProvider.
        /// </summary>
        public static void Register(TypeDescriptionContext context)
        {
            // Base registration runs before any of this type's own steps.
            AnnotationLayerDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            // The name matches the literal returned by CrosshairLayerDescription.Type.
            context.RegisterDescriptionConstructor("CrosshairLayer", () => { return new CrosshairLayerDescription(); });
            context.Register("CrosshairLayer", _metadata);
        }
    }
}
