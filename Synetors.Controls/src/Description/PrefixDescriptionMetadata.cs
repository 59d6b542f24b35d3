/*
 * Builds the 'Prefix' metadata on top of the input-group-item metadata: FillMetadata copies the
 * base entries into the same dictionary before adding its own, and Register registers the base
 * type with the context before it registers 'Prefix'.
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    /// <summary>
    /// Describes runtime meta-information about a '<see cref="PrefixDescription"/>'.
    /// </summary>
    public class PrefixDescriptionMetadata{
        private static System.Collections.Generic.Dictionary<string, string> _metadata;
        private static void EnsureMetadata(TypeDescriptionContext context) {
            if (_metadata == null) {
                _metadata = new System.Collections.Generic.Dictionary<string, string>();
                FillMetadata(_metadata);
            }
            if (context.HasMetadata(_metadata)) {
                return;
            }
            context.MarkSeen(_metadata);
        }
        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata) {
            // Runs first so that the Prefix entries below overwrite any base entry with the same
            // key, because the indexer replaces existing values.
            Synetors.Controls.Description.InputGroupItemDescriptionMetadata.FillMetadata(metadata);

            metadata["__qualifiedNameTS"] = "String:XPrefix";

            metadata["Id"] = "String";

            metadata["AriaLabel"] = "String";

            metadata["IsHover"] = "Boolean";

            metadata["Disabled"] = "(w:IsDisabled,xam:IsDisabled,p:IsDisabled)Boolean";

            
        }

        /// <summary>
        /// Un-obfuscated, pre-parsed [and cached] view of description metadata 'meta-information' 
        /// used during runtime to determine property, constructor, type information
        /// about 'Prefix'.
        /// </summary>
        public static void Register(TypeDescriptionContext context) {
            // The base type is registered before EnsureMetadata runs, so the context already holds
            // the base metadata when the derived type is recorded and registered.
            Synetors.Controls.Description.InputGroupItemDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("Prefix", () => {return new PrefixDescription();});
            context.Register("Prefix", _metadata);
        }
    }
}
