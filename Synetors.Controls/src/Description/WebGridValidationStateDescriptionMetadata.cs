/*
 * Builds and registers the metadata for WebGridValidationStateDescription. The type has no base to
 * fill from or register first. EnsureMetadata fills the shared table once and, on a context that
 * has not seen it, registers WebValidationErrorsDescription, the type named by the Errors entry.
 * Register then adds the factory and the table under "WebGridValidationState".
 */
namespace Synetors.Controls.Description 
{
    public class WebGridValidationStateDescriptionMetadata 
    {
        private static System.Collections.Generic.Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context) 
        {
            if (_metadata == null) 
            {
                _metadata = new System.Collections.Generic.Dictionary<string, string>();
                WebGridValidationStateDescriptionMetadata.FillMetadata(WebGridValidationStateDescriptionMetadata._metadata);
            }

            if (context.HasMetadata(_metadata)) 
            {
                return;
            }
            context.MarkSeen(_metadata);
            // Matches the Errors entry below; Status is a string type and needs no registration.
            WebValidationErrorsDescriptionMetadata.Register(context);
        }
        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata) 
        {
            metadata["__qualifiedNameTS"] = "String:GridValidationState";
            metadata["__packageNameWC"] = "String:grids";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
            // Flagged as a plain object rather than marshal-by-value, which matches the
            // description class having no marshal-by-value fields.
            metadata["__isPlainObject"] = "Boolean";
            metadata["__skipSuffix"] = "Boolean";
            // The @-suffixed keys attach extra semicolon-separated lists to the Status entry; here
            // Status@names gives the two names VALID and INVALID.
            metadata["Status"] = "ExportedType:string:ValidationStatus";
            metadata["Status@stringUnion"] = "WebComponents;React";
            metadata["Status@names"] = "VALID;INVALID";
            metadata["Errors"] = "ExportedType:WebValidationErrors";
        }

        public static void Register(TypeDescriptionContext context) 
        {
            WebGridValidationStateDescriptionMetadata.EnsureMetadata(context);
            context.RegisterDescriptionConstructor(
                "WebGridValidationState", 
                delegate()
                { 
                    return new WebGridValidationStateDescription();
                });
            context.Register("WebGridValidationState", _metadata);
        }
    }
}
