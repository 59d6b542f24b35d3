/*
 * Builds the string metadata table for WebGridToolbarExportEventArgsDescription and registers it,
 * with a factory for new instances, in a TypeDescriptionContext. Register calls EnsureMetadata
 * first. EnsureMetadata fills the static dictionary on its first call, and, unless the context
 * already reports that table, marks it seen and registers the Detail type's metadata. The factory
 * and the table are then registered under the same type name.
 */
namespace Synetors.Controls.Description 
{
    public class WebGridToolbarExportEventArgsDescriptionMetadata 
    {
        private static System.Collections.Generic.Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context) 
        {
            if (_metadata == null) 
            {
                // Filled only on the first call; later calls and every other context reuse this
                // same dictionary instance.
                _metadata = new System.Collections.Generic.Dictionary<string, string>();
                WebGridToolbarExportEventArgsDescriptionMetadata.FillMetadata(WebGridToolbarExportEventArgsDescriptionMetadata._metadata);
            }

            if (context.HasMetadata(_metadata)) 
            {
                return;
            }
            // MarkSeen runs before the nested Register, so if HasMetadata reports tables passed to
            // MarkSeen, a registration that leads back to this type stops at the check above.
            context.MarkSeen(_metadata);
            WebGridToolbarExportEventArgsDetailDescriptionMetadata.Register(context);
        }
        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata) 
        {
            // Each value is a type tag, optionally followed by a colon and a payload, as in
            // "String:grids"; entries tagged only "Boolean" carry no payload.
            metadata["__qualifiedNameTS"] = "String:GridToolbarExportEventArgs";
            metadata["__packageNameWC"] = "String:grids";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
            metadata["__marshalByValue"] = "Boolean";
            metadata["__skipSuffix"] = "Boolean";
            metadata["__isTSPlainInterface"] = "Boolean";
            // Refers to the detail type by its registration key, which is the key
            // WebGridToolbarExportEventArgsDetailDescriptionMetadata registers under.
            metadata["Detail"] = "ExportedType:WebGridToolbarExportEventArgsDetail";
        }

        public static void Register(TypeDescriptionContext context) 
        {
            WebGridToolbarExportEventArgsDescriptionMetadata.EnsureMetadata(context);
            context.RegisterDescriptionConstructor(
                "WebGridToolbarExportEventArgs", 
                delegate()
                { 
                    return new WebGridToolbarExportEventArgsDescription();
                });
            context.Register("WebGridToolbarExportEventArgs", _metadata);
        }
    }
}
