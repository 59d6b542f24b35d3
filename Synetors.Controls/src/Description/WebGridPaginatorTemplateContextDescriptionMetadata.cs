/*
 * Registers metadata for the paginator template context and, through it, for the base directive
 * type that its Implicit property refers to. EnsureMetadata fills the static dictionary once,
 * marks it seen and then registers that dependency. Register follows with a factory and the
 * dictionary under WebGridPaginatorTemplateContext.
 */
namespace Synetors.Controls.Description {
    
    public class WebGridPaginatorTemplateContextDescriptionMetadata {
        
        private static System.Collections.Generic.Dictionary<string, string> _metadata;
        
        private static void EnsureMetadata(TypeDescriptionContext context) {
            if ((_metadata == null)) {
                _metadata = new System.Collections.Generic.Dictionary<string, string>();
                FillMetadata(_metadata);
            }
            // Dependents are registered only when the context does not yet report this dictionary,
            // and marking comes before the dependency call.
            if (context.HasMetadata(_metadata)) {
                return;
            }
            context.MarkSeen(_metadata);
            WebGridBaseDirectiveDescriptionMetadata.Register(context);
        }
        
        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata) {
            metadata["__qualifiedNameTS"] = string.Concat("String:", "GridPaginatorTemplateContext");
            metadata["__packageNameWC"] = string.Concat("String:", "grids");
            metadata["__skipModuleRegisterWebComponents"] = "" + "Boolean";
            metadata["__importOverrideWebComponents"] = string.Concat("String:", "igniteui-webcomponents-grids/grids/combined");
            metadata["__importTypesWebComponents"] = string.Concat("String:", "igniteui-webcomponents-grids/grids");
            // __marshalByValue is carried here as the bare tag Boolean, matching the static flag
            // on the description class.
            metadata["__marshalByValue"] = "" + "Boolean";
            metadata["__skipSuffix"] = "" + "Boolean";
            // ExportedType: names the type held by the Implicit property, which is the type
            // EnsureMetadata registers.
            metadata["Implicit"] = string.Concat("ExportedType:", "WebGridBaseDirective");
        }
        
        public static void Register(TypeDescriptionContext context) {
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("WebGridPaginatorTemplateContext", () => {
                return new WebGridPaginatorTemplateContextDescription();
            });
            context.Register("WebGridPaginatorTemplateContext", _metadata);
        }
    }
}
