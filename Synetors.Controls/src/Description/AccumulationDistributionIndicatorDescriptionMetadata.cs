/*
 * Registers the accumulation/distribution indicator's description type with a
 * TypeDescriptionContext, layered on the strategy-based indicator registration. Register runs the
 * base registration first. EnsureMetadata then lazily builds one static dictionary shared by every
 * context. Last, a constructor delegate and that dictionary are both registered under the
 * "AccumulationDistributionIndicator" key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Synetors.Controls.Charts;
using Synetors.Controls.Charts.Synchronization;
namespace Synetors.Controls.Description {
    /// <summary>
    /// Metadata for description.
    /// </summary>
    public class AccumulationDistributionIndicatorDescriptionMetadata {

        /// <summary>
        /// Set shared property metadata.
        /// </summary>
        static Dictionary<string, string> _metadata;

        /// <summary>
        /// The static dictionary is built only on the first call, whichever context that is, and
        /// later calls reuse the same instance. After that, the context is asked whether it already
        /// holds this dictionary, and MarkSeen runs only when the answer is false.
        /// </summary>
        private static void EnsureMetadata(TypeDescriptionContext context) {
            if (_metadata == null) {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }
            if (context.HasMetadata(_metadata)) {
                return;
            }
            context.MarkSeen(_metadata);
        }

        /// <summary>
        /// Writes no keys of its own, so the dictionary ends up with only what the strategy-based
        /// indicator metadata writes into it.
        /// </summary>
        internal static void FillMetadata(Dictionary<string, string> metadata) {
            Synetors.Controls.Description.StrategyBasedIndicatorDescriptionMetadata.FillMetadata(metadata);
            
        }

        /// <summary>
        /// Registers metadata with type description context.
        /// </summary>
        /// <param name="context">Type description context.</param>
        public static void Register(TypeDescriptionContext context) {
            Synetors.Controls.Description.StrategyBasedIndicatorDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            // The delegate builds a new description object each time it is invoked; no instance is
            // cached here.
            context.RegisterDescriptionConstructor("AccumulationDistributionIndicator", delegate() {
            return new Synetors.Controls.Description.AccumulationDistributionIndicatorDescription();
            });
            context.Register("AccumulationDistributionIndicator", _metadata);


        }
    }
}
