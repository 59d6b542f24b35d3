/*
 * Builds the metadata for WebGridToolbarPinningDescription in the same way as the hiding
 * directive: it starts from the column-actions directive entries, adds tag, package and import
 * keys, and removes any inherited __skipSuffix. Register registers the base directive, then calls
 * EnsureMetadata, which fills the static table on first use and marks it seen on a new context. It
 * then registers the factory and table under "WebGridToolbarPinning". No nested types are
 * registered, because the table has no ExportedType entry.
 */
namespace Synetors.Controls.Description 
{
    public class WebGridToolbarPinningDescriptionMetadata 
    {
        private static System.Collections.Generic.Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context) 
        {
            if (_metadata == null) 
            {
                _metadata = new System.Collections.Generic.Dictionary<string, string>();
                WebGridToolbarPinningDescriptionMetadata.FillMetadata(WebGridToolbarPinningDescriptionMetadata._metadata);
            }

            if (context.HasMetadata(_metadata)) 
            {
                return;
            }
            context.MarkSeen(_metadata);
        }
        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata) 
        {
            // Must come before the assignments below; otherwise the base values would overwrite
            // this type's tag and names.
            WebBaseToolbarColumnActionsDirectiveDescriptionMetadata.FillMetadata(metadata);
            metadata["__qualifiedNameTS"] = "String:GridToolbarPinning";
            metadata["__tagNameWC"] = "String:igc-grid-toolbar-pinning";
            metadata["__packageNameWC"] = "String:grids";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
            // Removal needs the base entries to be present already, which is why it follows the
            // base fill.
            if (metadata.ContainsKey("__skipSuffix")) { metadata.Remove("__skipSuffix"); }
            metadata["__manageItemInMarkup"] = "Boolean";
        }

        public static void Register(TypeDescriptionContext context) 
        {
            WebBaseToolbarColumnActionsDirectiveDescriptionMetadata.Register(context);
            WebGridToolbarPinningDescriptionMetadata.EnsureMetadata(context);
            context.RegisterDescriptionConstructor(
                "WebGridToolbarPinning", 
                delegate()
                { 
                    return new WebGridToolbarPinningDescription();
                });
            context.Register("WebGridToolbarPinning", _metadata);
        }
    }
}
