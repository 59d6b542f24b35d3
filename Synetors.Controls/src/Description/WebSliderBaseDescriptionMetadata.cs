/*
 * Holds the shared slider property table and registers it under WebSliderBase with a factory for
 * WebSliderBaseDescription. The table covers range, bounds, step, tick counts and orientation,
 * labels, locale and value formatting. It is created on the first EnsureMetadata call and reused,
 * and for each context it is only marked. WebSliderDescriptionMetadata copies these entries into
 * its own table through the internal FillMetadata.
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.Collections.Generic;

    public class WebSliderBaseDescriptionMetadata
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
            metadata["__qualifiedNameTS"] = "String:SliderBase";
            metadata["__tagNameWC"] = "String:igc-slider-base";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
            metadata["Min"] = "Number:double";
            metadata["Max"] = "Number:double";
            metadata["LowerBound"] = "Number:double";
            metadata["UpperBound"] = "Number:double";
            metadata["Disabled"] = "Boolean";
            metadata["DiscreteTrack"] = "Boolean";
            metadata["HideTooltip"] = "Boolean";
            metadata["Step"] = "Number:double";
            metadata["PrimaryTicks"] = "Number:double";
            metadata["SecondaryTicks"] = "Number:double";
            // TickOrientation lists 3 semicolon-separated names and has a @stringUnion entry
            // naming WebComponents and React.
            metadata["TickOrientation"] = "ExportedType:string:SliderTickOrientation";
            metadata["TickOrientation@stringUnion"] = "WebComponents;React";
            metadata["TickOrientation@names"] = "End;Mirror;Start";
            metadata["HidePrimaryLabels"] = "Boolean";
            metadata["HideSecondaryLabels"] = "Boolean";
            metadata["Locale"] = "String";
            metadata["ValueFormat"] = "String";
            // TickLabelRotation also lists 3 names, but unlike TickOrientation it has no
            // @stringUnion entry.
            metadata["TickLabelRotation"] = "ExportedType:string:SliderTickLabelRotation";
            metadata["TickLabelRotation@names"] = "Zero;Ninety;NegativeNinety";
            // Only ExportedType, without the further colon-separated parts that the other
            // ExportedType entries carry.
            metadata["ValueFormatOptions"] = "ExportedType";
        }

        public static void Register(TypeDescriptionContext context)
        {
            // Runs first because it creates _metadata, which context.Register reads.
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("WebSliderBase", () => new WebSliderBaseDescription());
            context.Register("WebSliderBase", _metadata);
        }
    }
}
