/*
 * Registers description metadata for the grid merge strategy with a TypeDescriptionContext.
 * Register first runs EnsureMetadata, which fills a static string dictionary once and marks it
 * seen in the context. It then adds a factory producing WebGridMergeStrategyDescription and
 * registers the dictionary itself under the name WebGridMergeStrategy.
 */
namespace Synetors.Controls.Description {
    
    public class WebGridMergeStrategyDescriptionMetadata {
        
        /// <summary>
        /// Filled on first use and then shared by every context this class registers with, so each
        /// context receives the same dictionary instance.
        /// </summary>
        private static System.Collections.Generic.Dictionary<string, string> _metadata;
        
        private static void EnsureMetadata(TypeDescriptionContext context) {
            if ((_metadata == null)) {
                _metadata = new System.Collections.Generic.Dictionary<string, string>();
                FillMetadata(_metadata);
            }
            // This type's entries name no other type, so nothing needs registering after the
            // dictionary is marked.
            if (context.HasMetadata(_metadata)) {
                return;
            }
            context.MarkSeen(_metadata);
        }
        
        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata) {
            // Values are tagged strings: a String: prefix followed by a payload, or the bare tag
            // Boolean with nothing after it.
            metadata["__qualifiedNameTS"] = string.Concat("String:", "GridMergeStrategy");
            metadata["__packageNameWC"] = string.Concat("String:", "grids");
            metadata["__skipModuleRegisterWebComponents"] = "" + "Boolean";
            metadata["__importOverrideWebComponents"] = string.Concat("String:", "igniteui-webcomponents-grids/grids/combined");
            metadata["__importTypesWebComponents"] = string.Concat("String:", "igniteui-webcomponents-grids/grids");
            metadata["__isPlainObject"] = "" + "Boolean";
            metadata["__skipSuffix"] = "" + "Boolean";
        }
        
        public static void Register(TypeDescriptionContext context) {
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("WebGridMergeStrategy", () => {
                return new WebGridMergeStrategyDescription();
            });
            context.Register("WebGridMergeStrategy", _metadata);
        }
    }
}
