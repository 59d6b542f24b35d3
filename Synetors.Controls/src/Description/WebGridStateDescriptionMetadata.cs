/*
 * Registers metadata for the grid state directive, derived from the base directive's metadata.
 * Register registers the base directive first. EnsureMetadata then builds this dictionary once
 * from the base fill plus overrides, marks it and registers the state info event arguments type.
 * The factory and the dictionary follow under WebGridState.
 */
namespace Synetors.Controls.Description {
    
    public class WebGridStateDescriptionMetadata {
        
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
            WebGridStateInfoEventArgsDescriptionMetadata.Register(context);
        }
        
        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata) {
            // Must run first, because the lines after it overwrite the base's qualified and tag
            // names and remove one of its keys.
            WebGridStateBaseDirectiveDescriptionMetadata.FillMetadata(metadata);
            metadata["__qualifiedNameTS"] = string.Concat("String:", "GridState");
            metadata["__tagNameWC"] = string.Concat("String:", "igc-grid-state");
            metadata["__packageNameWC"] = string.Concat("String:", "grids");
            metadata["__skipModuleRegisterWebComponents"] = "" + "Boolean";
            metadata["__importOverrideWebComponents"] = string.Concat("String:", "igniteui-webcomponents-grids/grids/combined");
            metadata["__importTypesWebComponents"] = string.Concat("String:", "igniteui-webcomponents-grids/grids");
            // The base fill sets __skipSuffix; removing it here leaves the flag on the base
            // directive but not on WebGridState.
            metadata.Remove("__skipSuffix");
            metadata["__manageCollectionInMarkup"] = "" + "Boolean";
            // Marks StateParsedRef as a reference to the stateParsed custom event rather than as a
            // value type.
            metadata["StateParsedRef"] = string.Concat("EventRef::stateParsed:customEvent");
        }
        
        public static void Register(TypeDescriptionContext context) {
            WebGridStateBaseDirectiveDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("WebGridState", () => {
                return new WebGridStateDescription();
            });
            context.Register("WebGridState", _metadata);
        }
    }
}
