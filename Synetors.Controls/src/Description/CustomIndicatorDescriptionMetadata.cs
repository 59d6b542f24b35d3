/*
 * Registers the custom indicator description, which adds no properties of its own. FillMetadata
 * copies only the strategy-based indicator entries, so this table holds exactly the base keys and
 * values. Register still performs base registration, the lazy fill and the seen check before
 * binding the name.
 */
using System.Collections.Generic;

namespace Synetors.Controls.Description {
    /// <summary>
    /// Describes: Custom indicator that allows for using an user supplied financial indicator strategy.
    /// </summary>
    public class CustomIndicatorDescriptionMetadata
    {
        static CustomIndicatorDescriptionMetadata()
        {
        }

        private static Dictionary<string, string> _metadata;
        /// <summary>
        /// Even with no extra keys, this type gets a separate dictionary, so it can be registered
        /// under its own name.
        /// </summary>
        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                CustomIndicatorDescriptionMetadata.FillMetadata(_metadata);
            }
            if ( context.HasMetadata(_metadata) ) {
                return;
            }
            context.MarkSeen(_metadata);
        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            // No entries follow, so the result equals a table filled by the base alone.
            StrategyBasedIndicatorDescriptionMetadata.FillMetadata(metadata);
        }

        /// <summary>
        /// Register the CustomIndicator type with a TypeDescriptionProvider.
        /// </summary>
        public static void Register(TypeDescriptionContext context)
        {
            StrategyBasedIndicatorDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            // The factory returns a new CustomIndicatorDescription each time it is invoked.
            context.RegisterDescriptionConstructor("CustomIndicator", () => { return new CustomIndicatorDescription(); });
            context.Register("CustomIndicator", _metadata);
        }
    }
}
