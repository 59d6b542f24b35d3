/*
 * Registers metadata for the grid row event detail, built on top of the base event detail's
 * metadata. Register first registers the base type. EnsureMetadata then fills the static
 * dictionary once, marks it and registers the row type. The factory and the dictionary are added
 * last, under WebGridRowEventArgsDetail.
 */
namespace Synetors.Controls.Description {
    
    public class WebGridRowEventArgsDetailDescriptionMetadata {
        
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
            WebRowTypeDescriptionMetadata.Register(context);
        }
        
        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata) {
            // Starts from the base type's entries so that inherited properties are described too;
            // the assignments that follow overwrite any base entry with the same key.
            WebBaseEventArgsDetailDescriptionMetadata.FillMetadata(metadata);
            metadata["__qualifiedNameTS"] = string.Concat("String:", "GridRowEventArgsDetail");
            metadata["__packageNameWC"] = string.Concat("String:", "grids");
            metadata["__skipModuleRegisterWebComponents"] = "" + "Boolean";
            metadata["__importOverrideWebComponents"] = string.Concat("String:", "igniteui-webcomponents-grids/grids/combined");
            metadata["__importTypesWebComponents"] = string.Concat("String:", "igniteui-webcomponents-grids/grids");
            metadata["__marshalByValue"] = "" + "Boolean";
            metadata["__skipSuffix"] = "" + "Boolean";
            metadata["Row"] = string.Concat("ExportedType:", "WebRowType");
            // Unknown has no colon or payload because Event is an untyped object, so no type name
            // is recorded.
            metadata["Event"] = string.Concat("Unknown");
        }
        
        public static void Register(TypeDescriptionContext context) {
            // The base type is registered before this type's own metadata is ensured or
            // registered.
            WebBaseEventArgsDetailDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("WebGridRowEventArgsDetail", () => {
                return new WebGridRowEventArgsDetailDescription();
            });
            context.Register("WebGridRowEventArgsDetail", _metadata);
        }
    }
}
