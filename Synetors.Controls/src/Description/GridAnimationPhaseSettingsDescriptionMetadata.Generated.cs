/*
 * Describes GridAnimationPhaseSettings to a TypeDescriptionContext. The map has one entry for each
 * of the description's seven properties: five integers, one boolean and one exported string type
 * with its allowed names. It is built once and shared. Register does not chain to a base. It
 * ensures the map, then registers a factory for an empty description and the map.
 */
using System;
using System.Collections.Generic;
using Synetors.Serialization;
namespace Synetors.Controls.Description
{
    public class GridAnimationPhaseSettingsDescriptionMetadata
    {
        static GridAnimationPhaseSettingsDescriptionMetadata()
        {
        }
        private static Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }
            if (context.HasMetadata(_metadata)) {return;}
            context.MarkSeen(_metadata);

        }
        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            metadata["DurationMilliseconds"] = "Number:int";
            metadata["HoldInitialMilliseconds"] = "Number:int";
            metadata["PerItemDelayMilliseconds"] = "Number:int";
            metadata["SubItemDurationMilliseconds"] = "Number:int";
            metadata["DesiredSubItemDurationMilliseconds"] = "Number:int";
            metadata["ShouldItemsFinishSimultaneously"] = "Boolean";
            metadata["EasingFunctionType"] = "ExportedType:string:GridEasingFunctionType";
            // The four easing names are separated by semicolons. Split on ";",
            // "Linear;CubicInOut;ExponentialInOut;CircleInOut" gives four names, in that order.
            metadata["EasingFunctionType@names"] = "Linear;CubicInOut;ExponentialInOut;CircleInOut";
        }
        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("GridAnimationPhaseSettings",() => { return new GridAnimationPhaseSettingsDescription(); });
            context.Register("GridAnimationPhaseSettings",_metadata);
        }
    }
}
