/*
 * Builds the metadata table for WebGridToolbarExportEventArgsDetailDescription and registers it,
 * with a factory, under "WebGridToolbarExportEventArgsDetail". The table starts from the base
 * event-args detail entries and then adds or overwrites this type's keys, so on any key both
 * define, this type's value wins. Register first registers the base detail type. EnsureMetadata
 * then registers the three types named by the Grid, Exporter and Options entries, but only when
 * the context has not yet seen this table.
 */
namespace Synetors.Controls.Description 
{
    public class WebGridToolbarExportEventArgsDetailDescriptionMetadata 
    {
        private static System.Collections.Generic.Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context) 
        {
            if (_metadata == null) 
            {
                _metadata = new System.Collections.Generic.Dictionary<string, string>();
                WebGridToolbarExportEventArgsDetailDescriptionMetadata.FillMetadata(WebGridToolbarExportEventArgsDetailDescriptionMetadata._metadata);
            }

            if (context.HasMetadata(_metadata)) 
            {
                return;
            }
            context.MarkSeen(_metadata);
            // These three calls match the ExportedType entries in FillMetadata. A new property of
            // a described type needs a matching Register call here.
            WebGridBaseDirectiveDescriptionMetadata.Register(context);
            WebBaseExporterDescriptionMetadata.Register(context);
            WebExporterOptionsBaseDescriptionMetadata.Register(context);
        }
        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata) 
        {
            // Called before the assignments below so they replace any inherited value for the same
            // key, rather than being replaced by it.
            WebBaseEventArgsDetailDescriptionMetadata.FillMetadata(metadata);
            metadata["__qualifiedNameTS"] = "String:GridToolbarExportEventArgsDetail";
            metadata["__packageNameWC"] = "String:grids";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
            metadata["__marshalByValue"] = "Boolean";
            metadata["__skipSuffix"] = "Boolean";
            metadata["__isTSPlainInterface"] = "Boolean";
            metadata["Grid"] = "ExportedType:WebGridBaseDirective";
            metadata["Exporter"] = "ExportedType:WebBaseExporter";
            metadata["Options"] = "ExportedType:WebExporterOptionsBase";
            // A plain Boolean, so it needs no nested registration.
            metadata["Cancel"] = "Boolean";
        }

        public static void Register(TypeDescriptionContext context) 
        {
            // The base type is registered before this type's own table, whether or not the context
            // has already seen this table.
            WebBaseEventArgsDetailDescriptionMetadata.Register(context);
            WebGridToolbarExportEventArgsDetailDescriptionMetadata.EnsureMetadata(context);
            context.RegisterDescriptionConstructor(
                "WebGridToolbarExportEventArgsDetail", 
                delegate()
                { 
                    return new WebGridToolbarExportEventArgsDetailDescription();
                });
            context.Register("WebGridToolbarExportEventArgsDetail", _metadata);
        }
    }
}
