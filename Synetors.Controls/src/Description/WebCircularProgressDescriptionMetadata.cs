/*
 * Registers WebCircularProgress as an extension of WebProgressBase. Register registers the base
 * first, then builds this type's dictionary once from the base entries and registers a
 * WebCircularProgressDescription factory with it.
 */
namespace Synetors.Controls.Description
{
        public class WebCircularProgressDescriptionMetadata
        {
            private static System.Collections.Generic.Dictionary<string, string> _metadata;
            
            private static void EnsureMetadata(Synetors.Controls.Description.TypeDescriptionContext context)
            {
                if (_metadata == null)
                {
                    _metadata = new System.Collections.Generic.Dictionary<string, string>();
                    FillMetadata(_metadata);
                }
                
                if (context.HasMetadata(_metadata))
                {
                    return;
                }
                context.MarkSeen(_metadata);
            }
            
            internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
            {
                    // The base entries are copied first so that the four type-level keys below
                    // replace the base values of the same keys. Every property entry comes from
                    // WebProgressBaseDescriptionMetadata.FillMetadata, since this type adds none
                    // of its own.
                    WebProgressBaseDescriptionMetadata.FillMetadata(metadata);
                    metadata["__qualifiedNameTS"] = "String:CircularProgress";
                    metadata["__tagNameWC"] = "String:igc-circular-progress";
                    metadata["__skipModuleRegisterWebComponents"] = "Boolean";
                    metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
            }
            
            public static void Register(Synetors.Controls.Description.TypeDescriptionContext context)
            {
                // Base registration comes first, in line with WebCircularProgressDescription
                // deriving from WebProgressBaseDescription.
                WebProgressBaseDescriptionMetadata.Register(context);
                EnsureMetadata(context);
                context.RegisterDescriptionConstructor("WebCircularProgress", (() => {
                    return new WebCircularProgressDescription();
                }));
                context.Register("WebCircularProgress", _metadata);
            }
        }
}
