/*
 * Describes the arguments of a list panel's content-rebind event and registers that description
 * with a TypeDescriptionContext. It carries one string, RowObjectRef, which its summary gives as
 * the UID of the related RowObject. Register first runs EnsureMetadata, which fills the static
 * dictionary once and lets the context mark it seen. It then maps the type name to a constructor
 * delegate and to that dictionary.
 */
using System;
using System.Collections.Generic;
using Synetors.Controls.Description;
namespace Synetors.Controls.Description {
    [global::System.Runtime.CompilerServices.DontHideAttribute()]
    [global::System.Runtime.CompilerServices.DontObfuscateAttribute()]
    public  class ListPanelContentRebindEventArgsDescription : Description {
        private string _rowObjectRef;
        /// <summary>
        /// Gets the default type for this description.
        /// </summary>
        public virtual string Type {
            get {
                return "ListPanelContentRebindEventArgs";
            }
        }
        public ListPanelContentRebindEventArgsDescription() {
        }
        /// <summary>
        /// Gets the UID of the RowObject instance that is related to this event
        /// </summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("rowObjectRef")]
        public string RowObjectRef {
            get {
                return _rowObjectRef;
            }
            set {
                _rowObjectRef = value;
                // The name given to MarkDirty is the same key that FillMetadata uses, so the two
                // must change together.
                MarkDirty("RowObjectRef");
            }
        }
    }
    public  class ListPanelContentRebindEventArgsDescriptionMetadata {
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
            // The key matches the property name. The value is a descriptor string for the context
            // to interpret, and it is the same string the recycled-event description uses.
            metadata["RowObjectRef"] = "(w:RowObject,p:RowObject)DataRef";
        }
        public static void Register(TypeDescriptionContext context) {
            // This call must come before context.Register, because on the first call _metadata is
            // still null until EnsureMetadata creates it.
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("ListPanelContentRebindEventArgs", delegate { return new ListPanelContentRebindEventArgsDescription(); });
            context.Register("ListPanelContentRebindEventArgs", _metadata);
        }
    }
}
