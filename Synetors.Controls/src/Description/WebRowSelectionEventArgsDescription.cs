/*
 * Describes a row selection event's arguments and registers how a context builds and types them.
 * The description holds one nested Detail value, and its setter passes the name "Detail" to
 * MarkDirty. The metadata class fills a static name-to-type dictionary once, shared by every
 * context, and Register also brings in the Detail type's metadata.
 */
using Synetors.Controls.Description;
using System;
using System.Runtime.CompilerServices;
using System.Windows;

namespace Synetors.Controls.Description {
    [DontHide]
    [DontObfuscate]
    public class WebRowSelectionEventArgsDescription : Description {
        private WebRowSelectionEventArgsDetailDescription _detail;

        /// <summary>
        /// Matches the key passed to RegisterDescriptionConstructor and Register below, so the
        /// three strings change together.
        /// </summary>
        public virtual string Type {
            get { return "WebRowSelectionEventArgs"; }

        }

        public WebRowSelectionEventArgsDescription() {
        }

        [ClientName("detail")]
        public WebRowSelectionEventArgsDetailDescription Detail {
            get { return this._detail; }

            set {
                this._detail = value;
                // The value is stored before MarkDirty runs, and the name passed matches the
                // "Detail" metadata key.
                this.MarkDirty("Detail");
            }

        }

        [DontObfuscate]
        private static bool __marshalByValue = true;
        [DontObfuscate]
        private static string __marshalByValueAlias = "RowSelectionEventArgs";

    }
    public class WebRowSelectionEventArgsDescriptionMetadata {
        private static System.Collections.Generic.Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context) {
            if (_metadata == null) {
                _metadata = new System.Collections.Generic.Dictionary<string, string>();
                FillMetadata(_metadata);
            }
            // A context that already reports this dictionary returns here, so the nested Detail
            // registration below is skipped on later calls for it.
            if (context.HasMetadata(_metadata)) {
                return;
            }
            context.MarkSeen(_metadata);
            WebRowSelectionEventArgsDetailDescriptionMetadata.Register(context);
        }


        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata) {
            metadata["__qualifiedNameTS"] = "String:RowSelectionEventArgs";
            metadata["__packageNameWC"] = "String:grids";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
            metadata["__marshalByValue"] = "Boolean";
            metadata["__skipSuffix"] = "Boolean";
            // Tells the context that Detail holds a WebRowSelectionEventArgsDetail, whose metadata
            // EnsureMetadata registers.
            metadata["Detail"] = "ExportedType:WebRowSelectionEventArgsDetail";
        }


        public static void Register(TypeDescriptionContext context) {
            EnsureMetadata(context);
            // Runs even when EnsureMetadata returned early, so each call registers the factory and
            // metadata again.
            context.RegisterDescriptionConstructor("WebRowSelectionEventArgs", () => { return new WebRowSelectionEventArgsDescription(); });
            context.Register("WebRowSelectionEventArgs", _metadata);
        }

    }
}
