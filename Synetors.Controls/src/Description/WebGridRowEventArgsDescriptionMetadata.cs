/*
 * Registers metadata for grid row event arguments and, the first time the context sees it, for the
 * detail type that its Detail property refers to. The dictionary is built once and kept in a
 * static field. Register then adds the factory and the dictionary under WebGridRowEventArgs.
 */
namespace Synetors.Controls.Description {
    
    public class WebGridRowEventArgsDescriptionMetadata {
        
        private static System.Collections.Generic.Dictionary<string, string> _metadata;
        
        private static void EnsureMetadata(TypeDescriptionContext context) {
            if ((_metadata == null)) {
                _metadata = new System.Collections.Generic.Dictionary<string, string>();
                FillMetadata(_metadata);
            }
            if (context.HasMetadata(_metadata)) {
                return;
            }
            // The detail type is registered only after this dictionary is marked, and only on a
            // context that did not already report it.
            context.MarkSeen(_metadata);
            WebGridRowEventArgsDetailDescriptionMetadata.Register(context);
        }
        
        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata) {
            metadata["__qualifiedNameTS"] = string.Concat("String:", "GridRowEventArgs");
            metadata["__packageNameWC"] = string.Concat("String:", "grids");
            metadata["__skipModuleRegisterWebComponents"] = "" + "Boolean";
            metadata["__importOverrideWebComponents"] = string.Concat("String:", "igniteui-webcomponents-grids/grids/combined");
            metadata["__importTypesWebComponents"] = string.Concat("String:", "igniteui-webcomponents-grids/grids");
            metadata["__marshalByValue"] = "" + "Boolean";
            metadata["__skipSuffix"] = "" + "Boolean";
            // Points Detail at WebGridRowEventArgsDetail, the name the dependency registers under.
            metadata["Detail"] = string.Concat("ExportedType:", "WebGridRowEventArgsDetail");
        }
        
        public static void Register(TypeDescriptionContext context) {
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("WebGridRowEventArgs", () => {
                return new WebGridRowEventArgsDescription();
            });
            context.Register("WebGridRowEventArgs", _metadata);
        }
    }
}
