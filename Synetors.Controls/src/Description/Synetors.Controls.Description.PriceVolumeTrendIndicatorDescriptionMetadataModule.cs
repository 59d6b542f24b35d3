/*
 * Registers "PriceVolumeTrendIndicator" with a context. The base strategy-indicator types are
 * registered first. A static table is then built once from the base entries, and marked seen on
 * the context unless already present. Last, a factory for PriceVolumeTrendIndicatorDescription and
 * the table are registered under the type name.
 */
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
    public class PriceVolumeTrendIndicatorDescriptionMetadata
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
            // Nothing is added after the base fill, so this table equals the base table's
            // contents.
            StrategyBasedIndicatorDescriptionMetadata.FillMetadata(metadata);
        }

        public static void Register(TypeDescriptionContext context)
        {
            StrategyBasedIndicatorDescriptionMetadata.Register(context);

            EnsureMetadata(context);

            context.RegisterDescriptionConstructor(
                "PriceVolumeTrendIndicator",
                () => { return new PriceVolumeTrendIndicatorDescription(); });

            context.Register("PriceVolumeTrendIndicator", _metadata);
        }
    }
}
