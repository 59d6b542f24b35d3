/*
 * Registers a factory and metadata for WebScrollStrategy with a context. The dictionary holds only
 * underscore-prefixed type entries and no property entries, because the description has no
 * properties.
 */
namespace Synetors.Controls.Description
{
    public class WebScrollStrategyDescriptionMetadata
    {
        private static System.Collections.Generic.Dictionary<string, string> _metadata;

        /// <summary>
        /// Fills the shared dictionary on the first call and reuses it afterwards. A context that
        /// already holds it returns before MarkSeen.
        /// </summary>
        private static void EnsureMetadata(TypeDescriptionContext context)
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
        { metadata["__qualifiedNameTS"] = "String:ScrollStrategy";
          metadata["__packageNameWC"] = "String:grids";
          metadata["__skipModuleRegisterWebComponents"] = "Boolean";
          metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
          metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
          // Marked as a plain object like WebScrollConfig, but it keeps the grids package entries.
          metadata["__isPlainObject"] = "Boolean";
          metadata["__skipSuffix"] = "Boolean";
        }

        public static void Register(TypeDescriptionContext context)
        {
            // Runs first so that _metadata is non-null when it is passed to context.Register.
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("WebScrollStrategy", () => new WebScrollStrategyDescription());
            context.Register("WebScrollStrategy", _metadata);
        }
    }
}
