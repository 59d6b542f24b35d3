/*
 * Describes the arguments of a list panel's content-refreshed event, which carry no properties,
 * and registers that description with a TypeDescriptionContext. Register follows the same order as
 * the other event-argument descriptions: EnsureMetadata first, then the constructor delegate, then
 * the metadata dictionary under the type name.
 */
using System;
using System.Collections.Generic;
using Synetors.Controls.Description;
namespace Synetors.Controls.Description {
    [global::System.Runtime.CompilerServices.DontHideAttribute()]
    [global::System.Runtime.CompilerServices.DontObfuscateAttribute()]
    public  class ListPanelContentRefreshedEventArgsDescription : Description {
        /// <summary>
        /// Gets the default type for this description.
        /// </summary>
        public virtual string Type {
            get {
                // This is the same string that Register passes to RegisterDescriptionConstructor
                // and context.Register below.
                return "ListPanelContentRefreshedEventArgs";
            }
        }
        public ListPanelContentRefreshedEventArgsDescription() {
        }
    }
    public  class ListPanelContentRefreshedEventArgsDescriptionMetadata {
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
        /// <summary>
        /// This adds nothing, so the dictionary registered for this type is empty. A property added
        /// to the description would need its key added here.
        /// </summary>
        internal static void FillMetadata(Dictionary<string, string> metadata) {
        }
        public static void Register(TypeDescriptionContext context) {
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("ListPanelContentRefreshedEventArgs", delegate { return new ListPanelContentRefreshedEventArgsDescription(); });
            context.Register("ListPanelContentRefreshedEventArgs", _metadata);
        }
    }
}
