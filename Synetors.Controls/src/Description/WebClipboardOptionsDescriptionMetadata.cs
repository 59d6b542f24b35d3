/*
 * Registers WebClipboardOptions with a TypeDescriptionContext. A static dictionary is filled on
 * first use, and a context that has not recorded it marks it seen. Register then adds a
 * WebClipboardOptionsDescription factory and the metadata under WebClipboardOptions; no dependent
 * types are registered.
 */
namespace Synetors.Controls.Description
{
        public class WebClipboardOptionsDescriptionMetadata
        {
            private static System.Collections.Generic.Dictionary<string, string> _metadata;
            
            private static void EnsureMetadata(Synetors.Controls.Description.TypeDescriptionContext context)
            {
                if (_metadata == null)
                {
                    _metadata = new System.Collections.Generic.Dictionary<string, string>();
                    FillMetadata(_metadata);
                }
                
                // Repeat calls on one context skip only the MarkSeen call below.
                if (context.HasMetadata(_metadata))
                {
                    return;
                }
                context.MarkSeen(_metadata);
            }
            
            internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
            {
                    metadata["__qualifiedNameTS"] = "String:ClipboardOptions";
                    // Unlike the other metadata here, these entries add __packageNameWC,
                    // __importOverrideWebComponents and __isPlainObject, and point
                    // __importTypesWebComponents at a grids path.
                    metadata["__packageNameWC"] = "String:grids";
                    metadata["__skipModuleRegisterWebComponents"] = "Boolean";
                    metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
                    metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
                    metadata["__isPlainObject"] = "Boolean";
                    metadata["__skipSuffix"] = "Boolean";
                    // The four property entries match the four properties of
                    // WebClipboardOptionsDescription: three Boolean flags and the String
                    // separator.
                    metadata["Enabled"] = "Boolean";
                    metadata["CopyHeaders"] = "Boolean";
                    metadata["CopyFormatters"] = "Boolean";
                    metadata["Separator"] = "String";
            }
            
            public static void Register(Synetors.Controls.Description.TypeDescriptionContext context)
            {
                EnsureMetadata(context);
                context.RegisterDescriptionConstructor("WebClipboardOptions", (() => {
                    return new WebClipboardOptionsDescription();
                }));
                context.Register("WebClipboardOptions", _metadata);
            }
        }
}
