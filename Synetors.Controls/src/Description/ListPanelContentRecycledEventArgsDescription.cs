/*
 * Describes the arguments of a list panel's content-recycled event and registers that description
 * with a TypeDescriptionContext. It has the same single RowObjectRef string as the rebind
 * description and differs only in the type name it reports and registers. Register runs
 * EnsureMetadata first, then stores a constructor delegate and the static metadata dictionary
 * under that type name.
 */
using System;
using System.Collections.Generic;
using Synetors.Controls.Description;
namespace Synetors.Controls.Description {
    [global::System.Runtime.CompilerServices.DontHideAttribute()]
    [global::System.Runtime.CompilerServices.DontObfuscateAttribute()]
    public  class ListPanelContentRecycledEventArgsDescription : Description {
        private string _rowObjectRef;
        /// <summary>
        /// Gets the default type for this description.
        /// </summary>
        public virtual string Type {
            get {
                return "ListPanelContentRecycledEventArgs";
            }
        }
        public ListPanelContentRecycledEventArgsDescription() {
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
                // The name passed to MarkDirty must equal the FillMetadata key "RowObjectRef".
                MarkDirty("RowObjectRef");
            }
        }
    }
    public  class ListPanelContentRecycledEventArgsDescriptionMetadata {
        private static Dictionary<string, string> _metadata;
        /// <summary>
        /// The first call in the process creates and fills the dictionary, and each later call
        /// reuses it. A context that reports it already has this metadata returns early; otherwise
        /// the context marks it seen.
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
        internal static void FillMetadata(Dictionary<string, string> metadata) {
            metadata["RowObjectRef"] = "(w:RowObject,p:RowObject)DataRef";
        }
        public static void Register(TypeDescriptionContext context) {
            EnsureMetadata(context);
            // The delegate builds a fresh description each time it is invoked, so instances
            // created through the context share nothing except the static metadata.
            context.RegisterDescriptionConstructor("ListPanelContentRecycledEventArgs", delegate { return new ListPanelContentRecycledEventArgsDescription(); });
            context.Register("ListPanelContentRecycledEventArgs", _metadata);
        }
    }
}
