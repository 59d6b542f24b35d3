/*
 * Registers metadata for the grid state event arguments and, on a context that has not seen it,
 * for the state detail type; that type's own registration then brings in all the state parts.
 * WebGridStateDescriptionMetadata reaches this class from its EnsureMetadata.
 */
namespace Synetors.Controls.Description {
    
    public class WebGridStateInfoEventArgsDescriptionMetadata {
        
        private static System.Collections.Generic.Dictionary<string, string> _metadata;
        
        private static void EnsureMetadata(TypeDescriptionContext context) {
            if ((_metadata == null)) {
                _metadata = new System.Collections.Generic.Dictionary<string, string>();
                FillMetadata(_metadata);
            }
            if (context.HasMetadata(_metadata)) {
                return;
            }
            context.MarkSeen(_metadata);
            // Registered after marking, so the detail and its nine referenced types follow only
            // when the context did not already report this dictionary.
            WebGridStateInfoDetailDescriptionMetadata.Register(context);
        }
        
        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata) {
            metadata["__qualifiedNameTS"] = string.Concat("String:", "GridStateInfoEventArgs");
            metadata["__packageNameWC"] = string.Concat("String:", "grids");
            metadata["__skipModuleRegisterWebComponents"] = "" + "Boolean";
            metadata["__importOverrideWebComponents"] = string.Concat("String:", "igniteui-webcomponents-grids/grids/combined");
            metadata["__importTypesWebComponents"] = string.Concat("String:", "igniteui-webcomponents-grids/grids");
            // Unlike the other by-value types here, this one gets no __skipSuffix entry.
            metadata["__marshalByValue"] = "" + "Boolean";
            // Detail points at WebGridStateInfoDetail, the name the dependency registers under.
            metadata["Detail"] = string.Concat("ExportedType:", "WebGridStateInfoDetail");
        }
        
        public static void Register(TypeDescriptionContext context) {
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("WebGridStateInfoEventArgs", () => {
                return new WebGridStateInfoEventArgsDescription();
            });
            context.Register("WebGridStateInfoEventArgs", _metadata);
        }
    }
}
