/*
 * Builds and registers the metadata for WebGridToolbarExporterDescription, a toolbar directive
 * whose table starts from the base toolbar directive entries. FillMetadata adds tag, package and
 * import keys and four settable properties: three Boolean export switches and a Filename string.
 * It also adds two event references and drops any __skipSuffix key inherited from the base.
 * Register registers the base toolbar directive, then calls EnsureMetadata, which registers the
 * two event argument types on a context that has not seen this table. Finally the factory and
 * table go in under "WebGridToolbarExporter".
 */
namespace Synetors.Controls.Description 
{
    public class WebGridToolbarExporterDescriptionMetadata 
    {
        private static System.Collections.Generic.Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context) 
        {
            if (_metadata == null) 
            {
                _metadata = new System.Collections.Generic.Dictionary<string, string>();
                WebGridToolbarExporterDescriptionMetadata.FillMetadata(WebGridToolbarExporterDescriptionMetadata._metadata);
            }

            if (context.HasMetadata(_metadata)) 
            {
                return;
            }
            context.MarkSeen(_metadata);
            // These two event argument types are not named as ExportedType entries in the table;
            // this is where this type's registration reaches them.
            WebExporterEventArgsDescriptionMetadata.Register(context);
            VoidEventArgsDescriptionMetadata.Register(context);
        }
        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata) 
        {
            WebBaseToolbarDirectiveDescriptionMetadata.FillMetadata(metadata);
            metadata["__qualifiedNameTS"] = "String:GridToolbarExporter";
            metadata["__tagNameWC"] = "String:igc-grid-toolbar-exporter";
            metadata["__packageNameWC"] = "String:grids";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
            // Runs after the base fill so that a __skipSuffix key set there is dropped; this
            // type's final table never carries that key.
            if (metadata.ContainsKey("__skipSuffix")) { metadata.Remove("__skipSuffix"); }
            metadata["__portalChildrenWC"] = "Boolean";
            metadata["__manageItemInMarkup"] = "Boolean";
            metadata["ExportCSV"] = "Boolean";
            metadata["ExportExcel"] = "Boolean";
            metadata["ExportPDF"] = "Boolean";
            metadata["Filename"] = "String";
            // Event references leave the segment after the tag empty, then give the client event
            // name and its kind; here exportStarted is marked as a customEvent.
            metadata["ExportStartedRef"] = "EventRef::exportStarted:customEvent";
            metadata["ExportEndedRef"] = "EventRef::exportEnded:customEvent";
        }

        public static void Register(TypeDescriptionContext context) 
        {
            WebBaseToolbarDirectiveDescriptionMetadata.Register(context);
            WebGridToolbarExporterDescriptionMetadata.EnsureMetadata(context);
            context.RegisterDescriptionConstructor(
                "WebGridToolbarExporter", 
                delegate()
                { 
                    return new WebGridToolbarExporterDescription();
                });
            context.Register("WebGridToolbarExporter", _metadata);
        }
    }
}
