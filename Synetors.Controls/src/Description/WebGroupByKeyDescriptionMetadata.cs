/*
 * Builds and registers the metadata for WebGroupByKeyDescription, a plain object with no base
 * type. EnsureMetadata fills the static table once and marks it seen on a context that has not
 * seen it. There are no nested registrations, since FieldName is a String and Value is Unknown.
 * Register then adds the factory and table under "WebGroupByKey".
 */
namespace Synetors.Controls.Description 
{
    public class WebGroupByKeyDescriptionMetadata 
    {
        private static System.Collections.Generic.Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context) 
        {
            if (_metadata == null) 
            {
                _metadata = new System.Collections.Generic.Dictionary<string, string>();
                WebGroupByKeyDescriptionMetadata.FillMetadata(WebGroupByKeyDescriptionMetadata._metadata);
            }

            if (context.HasMetadata(_metadata)) 
            {
                return;
            }
            context.MarkSeen(_metadata);
        }
        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata) 
        {
            metadata["__qualifiedNameTS"] = "String:GroupByKey";
            metadata["__packageNameWC"] = "String:grids";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
            metadata["__isPlainObject"] = "Boolean";
            metadata["__skipSuffix"] = "Boolean";
            metadata["FieldName"] = "String";
            // "Unknown" matches the object-typed Value property, which accepts any value.
            metadata["Value"] = "Unknown";
        }

        public static void Register(TypeDescriptionContext context) 
        {
            WebGroupByKeyDescriptionMetadata.EnsureMetadata(context);
            context.RegisterDescriptionConstructor(
                "WebGroupByKey", 
                delegate()
                { 
                    return new WebGroupByKeyDescription();
                });
            context.Register("WebGroupByKey", _metadata);
        }
    }
}
