/*
 * Registers WebCircularGradient with a TypeDescriptionContext from a static dictionary built on
 * first use. With no dependent types, EnsureMetadata only marks the dictionary seen for a new
 * context. Register then adds a WebCircularGradientDescription factory and the metadata.
 */
namespace Synetors.Controls.Description
{
        public class WebCircularGradientDescriptionMetadata
        {
            private static System.Collections.Generic.Dictionary<string, string> _metadata;
            
            private static void EnsureMetadata(Synetors.Controls.Description.TypeDescriptionContext context)
            {
                if (_metadata == null)
                {
                    _metadata = new System.Collections.Generic.Dictionary<string, string>();
                    FillMetadata(_metadata);
                }
                
                // Only the MarkSeen call depends on this check; Register proceeds to registration
                // either way.
                if (context.HasMetadata(_metadata))
                {
                    return;
                }
                context.MarkSeen(_metadata);
            }
            
            internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
            {
                    metadata["__qualifiedNameTS"] = "String:CircularGradient";
                    metadata["__tagNameWC"] = "String:igc-circular-gradient";
                    metadata["__skipModuleRegisterWebComponents"] = "Boolean";
                    metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
                    metadata["Offset"] = "String";
                    metadata["Color"] = "String";
                    // Offset and Color are plain String entries, matching the string properties on
                    // WebCircularGradientDescription; Opacity is tagged Number:double for its
                    // double property.
                    metadata["Opacity"] = "Number:double";
            }
            
            public static void Register(Synetors.Controls.Description.TypeDescriptionContext context)
            {
                EnsureMetadata(context);
                context.RegisterDescriptionConstructor("WebCircularGradient", (() => {
                    return new WebCircularGradientDescription();
                }));
                context.Register("WebCircularGradient", _metadata);
            }
        }
}
