/*
 * Describes the context passed to a row selector template, which wraps one
 * WebRowSelectorTemplateDetails value under the client name "implicit". Assigning Implicit stores
 * the value and reports "Implicit" through MarkDirty. The metadata class builds a static type
 * dictionary once. Its Register first makes sure the Details type is registered with the context,
 * then adds this type's factory and metadata.
 */
using Synetors.Controls.Description;
using System;
using System.Runtime.CompilerServices;
using System.Windows;

namespace Synetors.Controls.Description {
    [DontHide]
    [DontObfuscate]
    public class WebRowSelectorTemplateContextDescription : Description {
        private WebRowSelectorTemplateDetailsDescription _implicit;

        /// <summary>
        /// Same string as the registration key used by the metadata class below.
        /// </summary>
        public virtual string Type {
            get { return "WebRowSelectorTemplateContext"; }

        }

        public WebRowSelectorTemplateContextDescription() {
        }

        [ClientName("implicit")]
        public WebRowSelectorTemplateDetailsDescription Implicit {
            get { return this._implicit; }

            set {
                this._implicit = value;
                // The metadata key "Implicit" matches the name passed here.
                this.MarkDirty("Implicit");
            }

        }

        [DontObfuscate]
        private static bool __marshalByValue = true;
        [DontObfuscate]
        private static string __marshalByValueAlias = "RowSelectorTemplateContext";

    }
    public class WebRowSelectorTemplateContextDescriptionMetadata {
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
            // Without this call, a context would not know the nested Details type that the
            // Implicit entry refers to. The call happens only the first time the context meets
            // this dictionary.
            WebRowSelectorTemplateDetailsDescriptionMetadata.Register(context);
        }


        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata) {
            metadata["__qualifiedNameTS"] = "String:RowSelectorTemplateContext";
            metadata["__packageNameWC"] = "String:grids";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
            metadata["__marshalByValue"] = "Boolean";
            metadata["__skipSuffix"] = "Boolean";
            // Links Implicit to the WebRowSelectorTemplateDetails type registered by
            // EnsureMetadata.
            metadata["Implicit"] = "ExportedType:WebRowSelectorTemplateDetails";
        }


        public static void Register(TypeDescriptionContext context) {
            EnsureMetadata(context);
            // Unlike EnsureMetadata's early return, these two registrations happen on every call.
            context.RegisterDescriptionConstructor("WebRowSelectorTemplateContext", () => { return new WebRowSelectorTemplateContextDescription(); });
            context.Register("WebRowSelectorTemplateContext", _metadata);
        }

    }
}
