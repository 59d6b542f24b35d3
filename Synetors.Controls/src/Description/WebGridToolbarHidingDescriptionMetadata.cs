/*
 * Builds the metadata for WebGridToolbarHidingDescription from the column-actions directive
 * entries, adds this type's tag, package and import keys, and drops any inherited __skipSuffix.
 * Register registers the base directive first, then calls EnsureMetadata, which fills the shared
 * static table once and marks it seen on a context that has not seen it. The factory and table are
 * then registered under "WebGridToolbarHiding". The table names no ExportedType, so EnsureMetadata
 * has no nested types to register.
 */
namespace Synetors.Controls.Description 
{
    public class WebGridToolbarHidingDescriptionMetadata 
    {
        private static System.Collections.Generic.Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context) 
        {
            if (_metadata == null) 
            {
                _metadata = new System.Collections.Generic.Dictionary<string, string>();
                WebGridToolbarHidingDescriptionMetadata.FillMetadata(WebGridToolbarHidingDescriptionMetadata._metadata);
            }

            if (context.HasMetadata(_metadata)) 
            {
                return;
            }
            context.MarkSeen(_metadata);
        }
        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata) 
        {
            // Filled first so that the keys below override base values for the same name.
            WebBaseToolbarColumnActionsDirectiveDescriptionMetadata.FillMetadata(metadata);
            metadata["__qualifiedNameTS"] = "String:GridToolbarHiding";
            metadata["__tagNameWC"] = "String:igc-grid-toolbar-hiding";
            metadata["__packageNameWC"] = "String:grids";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
            // Placed after the base fill so that an inherited flag is removed rather than kept.
            if (metadata.ContainsKey("__skipSuffix")) { metadata.Remove("__skipSuffix"); }
            metadata["__manageItemInMarkup"] = "Boolean";
        }

        public static void Register(TypeDescriptionContext context) 
        {
            WebBaseToolbarColumnActionsDirectiveDescriptionMetadata.Register(context);
            WebGridToolbarHidingDescriptionMetadata.EnsureMetadata(context);
            context.RegisterDescriptionConstructor(
                "WebGridToolbarHiding", 
                delegate()
                { 
                    return new WebGridToolbarHidingDescription();
                });
            context.Register("WebGridToolbarHiding", _metadata);
        }
    }
}
