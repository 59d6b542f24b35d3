/*
 * Registers metadata for the grid state base directive and, on first sight in a context, for the
 * options type that its Options property refers to. FillMetadata is internal because
 * WebGridStateDescriptionMetadata reuses it as the start of its own fill.
 */
namespace Synetors.Controls.Description {
    
    public class WebGridStateBaseDirectiveDescriptionMetadata {
        
        private static System.Collections.Generic.Dictionary<string, string> _metadata;
        
        private static void EnsureMetadata(TypeDescriptionContext context) {
            if ((_metadata == null)) {
                _metadata = new System.Collections.Generic.Dictionary<string, string>();
                FillMetadata(_metadata);
            }
            if (context.HasMetadata(_metadata)) {
                return;
            }
            context.MarkSeen(_metadata);
            // The type of Options is registered only when the context had not yet reported this
            // dictionary.
            WebGridStateOptionsDescriptionMetadata.Register(context);
        }
        
        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata) {
            metadata["__qualifiedNameTS"] = string.Concat("String:", "GridStateBaseDirective");
            // Unlike the event argument types, this one records a tag name; WebGridState is the
            // only other type here with __tagNameWC.
            metadata["__tagNameWC"] = string.Concat("String:", "igc-grid-state-base-directive");
            metadata["__packageNameWC"] = string.Concat("String:", "grids");
            metadata["__skipModuleRegisterWebComponents"] = "" + "Boolean";
            metadata["__importOverrideWebComponents"] = string.Concat("String:", "igniteui-webcomponents-grids/grids/combined");
            metadata["__importTypesWebComponents"] = string.Concat("String:", "igniteui-webcomponents-grids/grids");
            metadata["__skipSuffix"] = "" + "Boolean";
            // The derived WebGridState fill inherits these property entries, Options and Name,
            // because it starts from this method.
            metadata["Options"] = string.Concat("ExportedType:", "WebGridStateOptions");
            metadata["Name"] = string.Concat("String");
        }
        
        public static void Register(TypeDescriptionContext context) {
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("WebGridStateBaseDirective", () => {
                return new WebGridStateBaseDirectiveDescription();
            });
            context.Register("WebGridStateBaseDirective", _metadata);
        }
    }
}
