/*
 * Builds and registers the metadata for WebGroupByExpandStateDescription, a plain object with no
 * base type. EnsureMetadata fills the static table on first use and, on a context that has not
 * seen it, registers WebGroupByKeyDescription, the element type of Hierarchy.
 */
namespace Synetors.Controls.Description 
{
    public class WebGroupByExpandStateDescriptionMetadata 
    {
        private static System.Collections.Generic.Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context) 
        {
            if (_metadata == null) 
            {
                _metadata = new System.Collections.Generic.Dictionary<string, string>();
                WebGroupByExpandStateDescriptionMetadata.FillMetadata(WebGroupByExpandStateDescriptionMetadata._metadata);
            }

            if (context.HasMetadata(_metadata)) 
            {
                return;
            }
            context.MarkSeen(_metadata);
            // Needed because Hierarchy holds WebGroupByKeyDescription elements, whose constructor
            // and table are registered by that call.
            WebGroupByKeyDescriptionMetadata.Register(context);
        }
        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata) 
        {
            metadata["__qualifiedNameTS"] = "String:GroupByExpandState";
            metadata["__packageNameWC"] = "String:grids";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
            metadata["__isPlainObject"] = "Boolean";
            metadata["__skipSuffix"] = "Boolean";
            metadata["Expanded"] = "Boolean";
            // Array entries name the element description type after the tag, followed by a second
            // name.
            metadata["Hierarchy"] = "Array:WebGroupByKeyDescription:GroupByKey";
        }

        public static void Register(TypeDescriptionContext context) 
        {
            WebGroupByExpandStateDescriptionMetadata.EnsureMetadata(context);
            context.RegisterDescriptionConstructor(
                "WebGroupByExpandState", 
                delegate()
                { 
                    return new WebGroupByExpandStateDescription();
                });
            context.Register("WebGroupByExpandState", _metadata);
        }
    }
}
