/*
 * Builds, once per process, a dictionary from AxisAnnotationDescription property names to type
 * strings. It hands that map, with a factory for new instances, to a TypeDescriptionContext under
 * the name "AxisAnnotation". Register runs EnsureMetadata first so the map exists, then registers
 * the constructor and the map. The map sits in a static field and is reused for every context,
 * while HasMetadata and MarkSeen track for each context whether it has been seen.
 */
using Synetors.HummingbirdWrapper;
using Synetors.Controls.Charts;
using Synetors.WebHummingbird.Controls.Charts;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
    public class AxisAnnotationDescriptionMetadata
    {
        static System.Collections.Generic.Dictionary<string, string> _metadata;
        static void RegisterOtherMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
        {
            metadata["Value"] = "(w:Value/NonStringPrimitive,wf:Value/NonStringPrimitive,xam:Value/NonStringPrimitive,web:Value/NonStringPrimitive,p:Value/NonStringPrimitive)Unknown";
        }
        /// <summary>
        /// Builds the map only on the first call and reuses it on later calls. If the context
        /// already reports this map, the method returns at once; otherwise it records the map with
        /// MarkSeen. No other type's metadata is registered from here.
        /// </summary>
        static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new System.Collections.Generic.Dictionary<string, string>();
                FillMetadata(_metadata);
            }
            if (context.HasMetadata(_metadata))
            {
                return;
            }
            context.MarkSeen(_metadata);
        }
        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
        {
            // RegisterOtherMetadata overwrites this at the end of the method, so the stored value
            // for "Value" is the longer per-platform string, not "Unknown".
            metadata["Value"] = "Unknown";
            metadata["Text"] = "String";
            metadata["BackgroundCornerRadius"] = "Number:double";
            metadata["LabelFormat"] = "String";
            metadata["LabelFormatSpecifiers"] = "(w:LabelFormatSpecifiers/ObjectArrayTransform,xam:LabelFormatSpecifiers/ObjectArrayTransform,wf:LabelFormatSpecifiers/ObjectArrayTransform)Collection:FormatSpecifier:FormatSpecifierCollection:FormatSpecifier";
            // A key made of a property name, "@" and a flag attaches an extra setting to
            // LabelFormatSpecifiers rather than describing a property of its own.
            metadata["LabelFormatSpecifiers@mustSetInCode"] = "WebComponents;Blazor;React;WPF;Angular";
            metadata["FormatLabelRef"] = "(w:FormatLabel,p:FormatLabel)MethodRef";
            metadata["TextColor"] = "Brush";
            metadata["Background"] = "Brush";
            metadata["Outline"] = "Brush";
            metadata["StrokeThickness"] = "Number:double";
            metadata["BackgroundPaddingLeft"] = "Number:double";
            metadata["BackgroundPaddingTop"] = "Number:double";
            metadata["BackgroundPaddingRight"] = "Number:double";
            metadata["BackgroundPaddingBottom"] = "Number:double";
            metadata["IsPillShaped"] = "Boolean";
            metadata["IsBadgeEnabled"] = "Boolean";
            metadata["BadgeBackground"] = "Brush";
            metadata["BadgeOutline"] = "Brush";
            metadata["BadgeOutlineThickness"] = "Number:double";
            metadata["BadgeCornerRadius"] = "Number:double";
            metadata["BadgeMargin"] = "Number:double";
            metadata["BadgeSize"] = "Number:double";
            metadata["BadgeImagePath"] = "String";
            // Must stay after the "Value" entry above, because the later dictionary assignment
            // replaces the earlier one.
            RegisterOtherMetadata(metadata);
        }
        public static void Register(TypeDescriptionContext context)
        {
            AxisAnnotationDescriptionMetadata.EnsureMetadata(context);
            context.RegisterDescriptionConstructor("AxisAnnotation", () => { return new AxisAnnotationDescription(); });
            context.Register("AxisAnnotation", _metadata);
        }
    }
}
