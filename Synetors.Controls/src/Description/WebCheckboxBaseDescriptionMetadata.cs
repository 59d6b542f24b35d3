/*
 * Builds the metadata that describes WebCheckboxBase and registers it with a
 * TypeDescriptionContext. Register first calls EnsureMetadata, which fills a static
 * string-to-string dictionary once per process. For a context that has not yet recorded that
 * dictionary, EnsureMetadata marks it and registers the two event-argument types the events use.
 * Register then adds a factory for WebCheckboxBaseDescription and the dictionary under the name
 * WebCheckboxBase. WebCheckboxDescriptionMetadata reuses the internal FillMetadata to copy these
 * entries.
 */
namespace Synetors.Controls.Description
{
        public class WebCheckboxBaseDescriptionMetadata
        {
            private static System.Collections.Generic.Dictionary<string, string> _metadata;
            
            private static void EnsureMetadata(Synetors.Controls.Description.TypeDescriptionContext context)
            {
                // The dictionary is built on the first call only; later calls, from any context,
                // reuse the same instance.
                if (_metadata == null)
                {
                    _metadata = new System.Collections.Generic.Dictionary<string, string>();
                    FillMetadata(_metadata);
                }
                
                // When this context already holds the dictionary, the dependent registrations
                // below are skipped, but Register still adds the constructor and metadata
                // afterwards.
                if (context.HasMetadata(_metadata))
                {
                    return;
                }
                context.MarkSeen(_metadata);
                WebCheckboxChangeEventArgsDescriptionMetadata.Register(context);
                VoidEventArgsDescriptionMetadata.Register(context);
            }
            
            internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
            {
                    // Keys starting with two underscores describe the type and the others name
                    // properties. A key with an @ suffix adds detail to its property:
                    // LabelPosition@names lists After and Before separated by a semicolon, and
                    // ChangeRef@args names CheckboxChangeEventArgs for the change event.
                    metadata["__qualifiedNameTS"] = "String:CheckboxBase";
                    metadata["__tagNameWC"] = "String:igc-checkbox-base";
                    metadata["__skipModuleRegisterWebComponents"] = "Boolean";
                    metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
                    metadata["Value"] = "String";
                    metadata["Checked"] = "Boolean";
                    metadata["LabelPosition"] = "ExportedType:string:ToggleLabelPosition";
                    metadata["LabelPosition@stringUnion"] = "WebComponents;React";
                    metadata["LabelPosition@names"] = "After;Before";
                    metadata["Disabled"] = "Boolean";
                    metadata["Required"] = "Boolean";
                    metadata["DefaultChecked"] = "Boolean";
                    metadata["Name"] = "String";
                    metadata["Invalid"] = "Boolean";
                    metadata["ChangeRef"] = "EventRef:CheckboxChangeEventHandler:change";
                    metadata["ChangeRef@args"] = "CheckboxChangeEventArgs";
                    metadata["FocusRef"] = "EventRef:VoidHandler:focus:skipWCPrefix";
                    metadata["FocusRef@args"] = "VoidEventArgs";
                    metadata["BlurRef"] = "EventRef:VoidHandler:blur:skipWCPrefix";
                    metadata["BlurRef@args"] = "VoidEventArgs";
            }
            
            public static void Register(Synetors.Controls.Description.TypeDescriptionContext context)
            {
                EnsureMetadata(context);
                context.RegisterDescriptionConstructor("WebCheckboxBase", (() => {
                    return new WebCheckboxBaseDescription();
                }));
                context.Register("WebCheckboxBase", _metadata);
            }
        }
}
