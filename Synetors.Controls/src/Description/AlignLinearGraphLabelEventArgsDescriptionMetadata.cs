/*
 * Registers the description type for the linear-graph label align event arguments with a
 * TypeDescriptionContext, building on the format-label event arguments registration. Register
 * calls the base Register first, then EnsureMetadata fills a static dictionary once. It then
 * registers a constructor delegate and the dictionary, both under
 * "AlignLinearGraphLabelEventArgs".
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
    public class AlignLinearGraphLabelEventArgsDescriptionMetadata {

        /// <summary>
        /// Set shared property metadata.
        /// </summary>
        static Dictionary<string, string> _metadata;

        /// <summary>
        /// The dictionary is created and filled once and stays in the static field for every later
        /// context. The context check decides only whether MarkSeen is called.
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
        /// Adds nothing beyond the inherited format-label entries, because the align type declares
        /// no properties of its own.
        /// </summary>
        internal static void FillMetadata(Dictionary<string, string> metadata) {
            Synetors.Controls.Description.FormatLinearGraphLabelEventArgsDescriptionMetadata.FillMetadata(metadata);
            
        }

        /// <summary>
        /// Registers metadata with type description context.
        /// </summary>
        /// <param name="context">Type description context.</param>
        public static void Register(TypeDescriptionContext context) {
            Synetors.Controls.Description.FormatLinearGraphLabelEventArgsDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            // Each invocation returns a fresh AlignLinearGraphLabelEventArgsDescription.
            context.RegisterDescriptionConstructor("AlignLinearGraphLabelEventArgs", delegate() {
            return new Synetors.Controls.Description.AlignLinearGraphLabelEventArgsDescription();
            });
            context.Register("AlignLinearGraphLabelEventArgs", _metadata);


        }
    }
}
