/*
 * Describes the arguments of a list panel's active-row-changed event as a Description that holds
 * two integer row indices, and registers that description with a TypeDescriptionContext. Each
 * setter stores its value and then calls MarkDirty with the property's own name, which is the same
 * name FillMetadata uses as a key. Register builds the shared static metadata, lets the context
 * note it, and then maps the type name to a constructor and to that metadata.
 * ListPanelDescriptionMetadata calls this Register while it registers the ListPanel's event
 * argument types.
 */
using System;
using System.Collections.Generic;
using Synetors.Controls.Description;
namespace Synetors.Controls.Description {
    [global::System.Runtime.CompilerServices.DontHideAttribute()]
    [global::System.Runtime.CompilerServices.DontObfuscateAttribute()]
    public  class ListPanelActiveRowChangedEventArgsDescription : Description {
        private int _newActiveRow;
        private int _oldActiveRow;
        /// <summary>
        /// Gets the default type for this description.
        /// </summary>
        public virtual string Type {
            get {
                return "ListPanelActiveRowChangedEventArgs";
            }
        }
        public ListPanelActiveRowChangedEventArgsDescription() {
        }
        /// <summary>
        /// Gets the index of the newly activated row.
        /// </summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("newActiveRow")]
        public int NewActiveRow {
            get {
                return _newActiveRow;
            }
            set {
                _newActiveRow = value;
                // The name passed to MarkDirty matches the key in FillMetadata, so renaming the
                // property means changing both.
                MarkDirty("NewActiveRow");
            }
        }
        /// <summary>
        /// Gets the index of the old activated row.
        /// </summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("oldActiveRow")]
        public int OldActiveRow {
            get {
                return _oldActiveRow;
            }
            set {
                _oldActiveRow = value;
                MarkDirty("OldActiveRow");
            }
        }
    }
    public  class ListPanelActiveRowChangedEventArgsDescriptionMetadata {
        private static Dictionary<string, string> _metadata;
        /// <summary>
        /// The dictionary is built only on the first call in the process, and every later call from
        /// any context reuses that same instance. A context that already has the dictionary returns
        /// early; otherwise the context marks it seen.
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
            metadata["NewActiveRow"] = "Number:int";
            metadata["OldActiveRow"] = "Number:int";
        }
        public static void Register(TypeDescriptionContext context) {
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("ListPanelActiveRowChangedEventArgs", delegate { return new ListPanelActiveRowChangedEventArgsDescription(); });
            context.Register("ListPanelActiveRowChangedEventArgs", _metadata);
        }
    }
}
