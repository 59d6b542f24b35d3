/*
 * Registers ItemwiseStrategyBasedIndicator with exactly the strategy-based indicator metadata,
 * since FillMetadata adds no keys of its own. Register registers the base type first, then builds
 * and marks the static dictionary and registers it under this type's name. No constructor is added
 * for the abstract description.
 */
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// A set of metadata for Control and Description types.
    /// </summary>
    public class ItemwiseStrategyBasedIndicatorDescriptionMetadata
    {
        #region PrivateMethods

        private static Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();

                FillMetadata(_metadata);
            }

            if (context.HasMetadata(_metadata))
                return;

            context.MarkSeen(_metadata);
        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
		{
            // The dictionary ends up holding the same keys and values that the base FillMetadata
            // writes.
            StrategyBasedIndicatorDescriptionMetadata.FillMetadata(metadata);
        }
		#endregion

		/// <summary>
        /// Registers the ItemwiseStrategyBasedIndicatorDescription in a specified TypeDescriptionContext.
        /// </summary>
        public static void Register(TypeDescriptionContext context)
        {
            StrategyBasedIndicatorDescriptionMetadata.Register(context);

            EnsureMetadata(context);

            context.Register("ItemwiseStrategyBasedIndicator", _metadata);
        }
    }
}
