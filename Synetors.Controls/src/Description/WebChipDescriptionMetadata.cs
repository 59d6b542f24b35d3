/*
 * Registers WebChip with a TypeDescriptionContext. EnsureMetadata fills a static dictionary once
 * per process. For a context that has not recorded that dictionary, it marks it seen and registers
 * the ComponentBoolValueChanged event-argument metadata that both chip events name. Register then
 * adds a WebChipDescription factory and the dictionary under WebChip.
 */
namespace Synetors.Controls.Description
{
        public class WebChipDescriptionMetadata
        {
            private static System.Collections.Generic.Dictionary<string, string> _metadata;
            
            private static void EnsureMetadata(Synetors.Controls.Description.TypeDescriptionContext context)
            {
                if (_metadata == null)
                {
                    _metadata = new System.Collections.Generic.Dictionary<string, string>();
                    FillMetadata(_metadata);
                }
                
                // A context that already holds this dictionary skips the event-argument
                // registration, but the factory and metadata registration in Register still run.
                if (context.HasMetadata(_metadata))
                {
                    return;
                }
                context.MarkSeen(_metadata);
                WebComponentBoolValueChangedEventArgsDescriptionMetadata.Register(context);
            }
            
            internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
            {
                    metadata["__qualifiedNameTS"] = "String:Chip";
                    metadata["__tagNameWC"] = "String:igc-chip";
                    metadata["__skipModuleRegisterWebComponents"] = "Boolean";
                    metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
                    metadata["Disabled"] = "Boolean";
                    metadata["Removable"] = "Boolean";
                    metadata["Selectable"] = "Boolean";
                    metadata["Selected"] = "Boolean";
                    // Variant is a string property with a string-union type. Variant@names lists
                    // five semicolon-separated names, Primary through Danger, and
                    // Variant@stringUnion lists two entries the same way.
                    metadata["Variant"] = "ExportedType:string:StyleVariant";
                    metadata["Variant@stringUnion"] = "WebComponents;React";
                    metadata["Variant@names"] = "Primary;Info;Success;Warning;Danger";
                    // Each EventRef value joins a handler type and an event name with colons, and
                    // the matching @args entry names the arguments type; RemoveRef and SelectRef
                    // share both.
                    metadata["RemoveRef"] = "EventRef:ComponentBoolValueChangedEventHandler:remove";
                    metadata["RemoveRef@args"] = "ComponentBoolValueChangedEventArgs";
                    metadata["SelectRef"] = "EventRef:ComponentBoolValueChangedEventHandler:select";
                    metadata["SelectRef@args"] = "ComponentBoolValueChangedEventArgs";
            }
            
            public static void Register(Synetors.Controls.Description.TypeDescriptionContext context)
            {
                EnsureMetadata(context);
                context.RegisterDescriptionConstructor("WebChip", (() => {
                    return new WebChipDescription();
                }));
                context.Register("WebChip", _metadata);
            }
        }
}
