/*
 * Describes FullStochasticOscillatorIndicator to a TypeDescriptionContext. The map holds the
 * inherited strategy-based entries plus three integer period entries and is built once and shared.
 * Register chains to the base registration, ensures the map, and then registers a factory for an
 * empty description and the map under the same name.
 */
using System.Collections.Generic;
using Synetors.Serialization;
namespace Synetors.Controls.Description
{
    public class FullStochasticOscillatorIndicatorDescriptionMetadata
    {
        static FullStochasticOscillatorIndicatorDescriptionMetadata()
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
            // Inherited entries go in first. The three assignments after them overwrite any
            // same-named key that the base wrote.
            StrategyBasedIndicatorDescriptionMetadata.FillMetadata(metadata);
            metadata["Period"] = "Number:int";
            metadata["SmoothingPeriod"] = "Number:int";
            metadata["TriggerPeriod"] = "Number:int";
        }
        public static void Register(TypeDescriptionContext context)
        {
            StrategyBasedIndicatorDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("FullStochasticOscillatorIndicator",() => { return new FullStochasticOscillatorIndicatorDescription(); });
            context.Register("FullStochasticOscillatorIndicator",_metadata);
        }
    }
}
