/*
 * Builds the metadata for WebGridToolbarTitleDescription on top of the toolbar content entries and
 * registers it, with a factory, under "WebGridToolbarTitle". FillMetadata copies the base entries,
 * sets tag, package and import keys, and then calls RegisterOtherMetadata, which writes
 * __portalChildrenWC again with the same value. EnsureMetadata has no nested registrations, and
 * Register registers the content base before this table.
 */
namespace Synetors.Controls.Description 
{
    public class WebGridToolbarTitleDescriptionMetadata 
    {
        private static System.Collections.Generic.Dictionary<string, string> _metadata;

        /// <summary>
        /// Runs last in FillMetadata, so anything written here overrides earlier values for the
        /// same key.
        /// </summary>
        private static void RegisterOtherMetadata(System.Collections.Generic.Dictionary<string, string> metadata) 
        {
            metadata["__portalChildrenWC"] = "Boolean";
        }

        private static void EnsureMetadata(TypeDescriptionContext context) 
        {
            if (_metadata == null) 
            {
                _metadata = new System.Collections.Generic.Dictionary<string, string>();
                WebGridToolbarTitleDescriptionMetadata.FillMetadata(WebGridToolbarTitleDescriptionMetadata._metadata);
            }

            if (context.HasMetadata(_metadata)) 
            {
                return;
            }
            context.MarkSeen(_metadata);
        }
        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata) 
        {
            // Unlike the hiding and pinning tables, no __skipSuffix removal follows, so any such
            // key from the content base stays in this table.
            WebGridToolbarContentDescriptionMetadata.FillMetadata(metadata);
            metadata["__qualifiedNameTS"] = "String:GridToolbarTitle";
            metadata["__tagNameWC"] = "String:igc-grid-toolbar-title";
            metadata["__packageNameWC"] = "String:grids";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
            metadata["__portalChildrenWC"] = "Boolean";
            WebGridToolbarTitleDescriptionMetadata.RegisterOtherMetadata(metadata);
        }

        public static void Register(TypeDescriptionContext context) 
        {
            WebGridToolbarContentDescriptionMetadata.Register(context);
            WebGridToolbarTitleDescriptionMetadata.EnsureMetadata(context);
            context.RegisterDescriptionConstructor(
                "WebGridToolbarTitle", 
                delegate()
                { 
                    return new WebGridToolbarTitleDescription();
                });
            // Registered under the same string that WebGridToolbarTitleDescription.Type returns.
            context.Register("WebGridToolbarTitle", _metadata);
        }
    }
}
