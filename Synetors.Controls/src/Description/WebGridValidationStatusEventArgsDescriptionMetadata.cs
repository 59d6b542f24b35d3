/*
 * Builds and registers the metadata for WebGridValidationStatusEventArgsDescription. It has no
 * base type; its table holds naming and import keys, the marshal-by-value and suffix flags, and a
 * Detail entry. EnsureMetadata fills the static table on first use and, for a context that has not
 * seen it, marks it and registers the detail type's metadata. Register then adds the factory and
 * table.
 */
namespace Synetors.Controls.Description 
{
    public class WebGridValidationStatusEventArgsDescriptionMetadata 
    {
        private static System.Collections.Generic.Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context) 
        {
            if (_metadata == null) 
            {
                _metadata = new System.Collections.Generic.Dictionary<string, string>();
                WebGridValidationStatusEventArgsDescriptionMetadata.FillMetadata(WebGridValidationStatusEventArgsDescriptionMetadata._metadata);
            }

            if (context.HasMetadata(_metadata)) 
            {
                return;
            }
            context.MarkSeen(_metadata);
            // The detail type is registered only from here, so a context that has already seen
            // this table skips it.
            WebGridValidationStatusEventArgsDetailDescriptionMetadata.Register(context);
        }
        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata) 
        {
            // Unlike the export event argument table, no __isTSPlainInterface flag is set.
            metadata["__qualifiedNameTS"] = "String:GridValidationStatusEventArgs";
            metadata["__packageNameWC"] = "String:grids";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
            metadata["__marshalByValue"] = "Boolean";
            metadata["__skipSuffix"] = "Boolean";
            // Names the detail type by the key
            // WebGridValidationStatusEventArgsDetailDescriptionMetadata registers under.
            metadata["Detail"] = "ExportedType:WebGridValidationStatusEventArgsDetail";
        }

        public static void Register(TypeDescriptionContext context) 
        {
            WebGridValidationStatusEventArgsDescriptionMetadata.EnsureMetadata(context);
            context.RegisterDescriptionConstructor(
                "WebGridValidationStatusEventArgs", 
                delegate()
                { 
                    return new WebGridValidationStatusEventArgsDescription();
                });
            context.Register("WebGridValidationStatusEventArgs", _metadata);
        }
    }
}
