/*
 * Builds and registers the metadata for WebGridValidationStatusEventArgsDetailDescription. The
 * Status entry uses the same exported string type and name list as the validation state table, and
 * Owner refers to the grid base directive. EnsureMetadata fills the shared table once and, on a
 * context that has not seen it, registers the grid base directive's metadata. Register then adds
 * the factory and table under the type's key.
 */
namespace Synetors.Controls.Description 
{
    public class WebGridValidationStatusEventArgsDetailDescriptionMetadata 
    {
        private static System.Collections.Generic.Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context) 
        {
            if (_metadata == null) 
            {
                _metadata = new System.Collections.Generic.Dictionary<string, string>();
                WebGridValidationStatusEventArgsDetailDescriptionMetadata.FillMetadata(WebGridValidationStatusEventArgsDetailDescriptionMetadata._metadata);
            }

            if (context.HasMetadata(_metadata)) 
            {
                return;
            }
            context.MarkSeen(_metadata);
            // Registered because Owner is an ExportedType entry; Status is a string and needs
            // nothing further.
            WebGridBaseDirectiveDescriptionMetadata.Register(context);
        }
        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata) 
        {
            metadata["__qualifiedNameTS"] = "String:GridValidationStatusEventArgsDetail";
            metadata["__packageNameWC"] = "String:grids";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
            metadata["__marshalByValue"] = "Boolean";
            metadata["__skipSuffix"] = "Boolean";
            // Status@names gives two semicolon-separated names, VALID and INVALID, and
            // Status@stringUnion lists the second value in the same semicolon-separated form.
            metadata["Status"] = "ExportedType:string:ValidationStatus";
            metadata["Status@stringUnion"] = "WebComponents;React";
            metadata["Status@names"] = "VALID;INVALID";
            metadata["Owner"] = "ExportedType:WebGridBaseDirective";
        }

        public static void Register(TypeDescriptionContext context) 
        {
            WebGridValidationStatusEventArgsDetailDescriptionMetadata.EnsureMetadata(context);
            context.RegisterDescriptionConstructor(
                "WebGridValidationStatusEventArgsDetail", 
                delegate()
                { 
                    return new WebGridValidationStatusEventArgsDetailDescription();
                });
            context.Register("WebGridValidationStatusEventArgsDetail", _metadata);
        }
    }
}
