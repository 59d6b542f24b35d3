/*
 * Registers WebSliderLabel with a factory for WebSliderLabelDescription. Its table holds only
 * type-level entries: tag name, qualified name, a module-registration flag and a types import.
 * EnsureMetadata builds the table on the first call, reuses it for later contexts and only marks
 * it per context, so Register has no dependent types to pull in.
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.Collections.Generic;

    public class WebSliderLabelDescriptionMetadata
    {
        private static Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (null == _metadata)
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
            metadata["__qualifiedNameTS"] = "String:SliderLabel";
            metadata["__tagNameWC"] = "String:igc-slider-label";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
        }

        public static void Register(TypeDescriptionContext context)
        {
            // Must precede context.Register, because on the first call it is what creates
            // _metadata.
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("WebSliderLabel", () => new WebSliderLabelDescription());
            context.Register("WebSliderLabel", _metadata);
        }
    }
}
