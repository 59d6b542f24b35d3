/*
 * Describes a pinned-area separator that adds no properties to the definition-base description.
 * Its metadata is a copy of the base keys, and Register sets up the base before binding its own
 * type name to a constructor and that metadata.
 */
using Synetors.Controls;
using System.Collections.Generic;
using System;
using Synetors;

namespace Synetors.Controls.Description {
    [System.Runtime.CompilerServices.DontHideAttribute]
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class PinnedAreaSeparatorDescription : Synetors.Controls.Description.DefinitionBaseDescription
    {
        /// <summary>
        /// Returns the key under which Register below binds the constructor and the metadata.
        /// </summary>
        public override string Type
        {
            get { return "PinnedAreaSeparator"; }
        }
        public PinnedAreaSeparatorDescription() { }
    }
    public class PinnedAreaSeparatorDescriptionMetadata {
        private static Dictionary<string, string> _metadata;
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
        internal static void FillMetadata(Dictionary<string, string> metadata) {
            // Adds no keys of its own, so any change to the base metadata carries over here only
            // when this dictionary is first built.
            Synetors.Controls.Description.DefinitionBaseDescriptionMetadata.FillMetadata(metadata);
        }
        public static void Register(TypeDescriptionContext context) {
            // The base is registered first; this type's EnsureMetadata then runs against the same
            // context.
            Synetors.Controls.Description.DefinitionBaseDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("PinnedAreaSeparator", () => { return new PinnedAreaSeparatorDescription(); });
            context.Register("PinnedAreaSeparator", _metadata);
        }    }
}
