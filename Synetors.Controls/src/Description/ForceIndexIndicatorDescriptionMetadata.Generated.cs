/*
 * Describes ForceIndexIndicator to a TypeDescriptionContext. The description is a map of the
 * strategy-based indicator entries plus an integer "Period" entry, built once and shared, along
 * with a factory that returns an empty ForceIndexIndicatorDescription. Register chains to the base
 * registration first, then ensures the map, then registers the factory and the map.
 */
using System.Collections.Generic;
using Synetors.Serialization;
namespace Synetors.Controls.Description
{
    public class ForceIndexIndicatorDescriptionMetadata
    {
        static ForceIndexIndicatorDescriptionMetadata()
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
            // For a context that already reports this map, the method returns before marking, so
            // the mark is set there only once.
            if (context.HasMetadata(_metadata)) {return;}
            context.MarkSeen(_metadata);

        }
        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            StrategyBasedIndicatorDescriptionMetadata.FillMetadata(metadata);
            metadata["Period"] = "Number:int";
        }
        public static void Register(TypeDescriptionContext context)
        {
            StrategyBasedIndicatorDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("ForceIndexIndicator",() => { return new ForceIndexIndicatorDescription(); });
            context.Register("ForceIndexIndicator",_metadata);
        }
    }
}
