/*
 * Describes the detail payload of a row selection event: four selection references, an all-rows
 * flag, a cancel flag and an owner. Each property setter stores its value and then passes its own
 * name to MarkDirty. The metadata class builds a static dictionary once on first use and shares it
 * across all contexts. Register records it with a context and adds a factory keyed by the same
 * name the Type property returns. Unlike the event-args metadata, EnsureMetadata here registers no
 * nested types.
 */
using Synetors.Controls.Description;
using System;
using System.Runtime.CompilerServices;
using System.Windows;

namespace Synetors.Controls.Description {
    [DontHide]
    [DontObfuscate]
    public class WebRowSelectionEventArgsDetailDescription : Description {
        /// <summary>
        /// The four Ref fields hold plain strings, while the metadata types each one as a DataRef
        /// of object.
        /// </summary>
        private string _oldSelectionRef;
        private string _newSelectionRef;
        private string _addedRef;
        private string _removedRef;
        private bool _allRowsSelected;
        /// <summary>
        /// Stored and reported like any other property; nothing in this class acts on it.
        /// </summary>
        private bool _cancel;
        /// <summary>
        /// Typed as object and listed as "Unknown" in the metadata, so no type information about
        /// the owner is registered.
        /// </summary>
        private object _owner;

        public virtual string Type {
            get { return "WebRowSelectionEventArgsDetail"; }

        }

        public WebRowSelectionEventArgsDetailDescription() {
        }

        [ClientName("oldSelectionRef")]
        public string OldSelectionRef {
            get { return this._oldSelectionRef; }

            set {
                this._oldSelectionRef = value;
                // Every setter follows the same order, storing the value and then marking it. The
                // name passed to MarkDirty is the C# property name, which is also the metadata
                // key, not the ClientName.
                this.MarkDirty("OldSelectionRef");
            }

        }

        [ClientName("newSelectionRef")]
        public string NewSelectionRef {
            get { return this._newSelectionRef; }

            set {
                this._newSelectionRef = value;
                this.MarkDirty("NewSelectionRef");
            }

        }

        [ClientName("addedRef")]
        public string AddedRef {
            get { return this._addedRef; }

            set {
                this._addedRef = value;
                this.MarkDirty("AddedRef");
            }

        }

        [ClientName("removedRef")]
        public string RemovedRef {
            get { return this._removedRef; }

            set {
                this._removedRef = value;
                this.MarkDirty("RemovedRef");
            }

        }

        [ClientName("allRowsSelected")]
        public bool AllRowsSelected {
            get { return this._allRowsSelected; }

            set {
                this._allRowsSelected = value;
                this.MarkDirty("AllRowsSelected");
            }

        }

        [ClientName("cancel")]
        public bool Cancel {
            get { return this._cancel; }

            set {
                this._cancel = value;
                this.MarkDirty("Cancel");
            }

        }

        [ClientName("owner")]
        public object Owner {
            get { return this._owner; }

            set {
                this._owner = value;
                this.MarkDirty("Owner");
            }

        }

        [DontObfuscate]
        private static bool __marshalByValue = true;
        [DontObfuscate]
        private static string __marshalByValueAlias = "RowSelectionEventArgsDetail";

    }
    public class WebRowSelectionEventArgsDetailDescriptionMetadata {
        private static System.Collections.Generic.Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context) {
            // The dictionary is null only before the first call. After that, later contexts reuse
            // the same filled instance.
            if (_metadata == null) {
                _metadata = new System.Collections.Generic.Dictionary<string, string>();
                FillMetadata(_metadata);
            }
            if (context.HasMetadata(_metadata)) {
                return;
            }
            // Marks the dictionary as seen and stops there, because none of the properties refer
            // to another exported type.
            context.MarkSeen(_metadata);
        }


        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata) {
            metadata["__qualifiedNameTS"] = "String:RowSelectionEventArgsDetail";
            metadata["__packageNameWC"] = "String:grids";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
            metadata["__marshalByValue"] = "Boolean";
            metadata["__skipSuffix"] = "Boolean";
            // Each Ref entry pairs the property with the OldSelection, NewSelection, Added or
            // Removed name and gives it the type DataRef:object.
            metadata["OldSelectionRef"] = "(w:OldSelection,p:OldSelection)DataRef:object";
            metadata["NewSelectionRef"] = "(w:NewSelection,p:NewSelection)DataRef:object";
            metadata["AddedRef"] = "(w:Added,p:Added)DataRef:object";
            metadata["RemovedRef"] = "(w:Removed,p:Removed)DataRef:object";
            metadata["AllRowsSelected"] = "Boolean";
            metadata["Cancel"] = "Boolean";
            // Unknown is the only entry here with no concrete type.
            metadata["Owner"] = "Unknown";
        }


        public static void Register(TypeDescriptionContext context) {
            EnsureMetadata(context);
            // The name given here must match the value returned by Type and the key used in
            // Register on the next line.
            context.RegisterDescriptionConstructor("WebRowSelectionEventArgsDetail", () => { return new WebRowSelectionEventArgsDetailDescription(); });
            context.Register("WebRowSelectionEventArgsDetail", _metadata);
        }

    }
}
