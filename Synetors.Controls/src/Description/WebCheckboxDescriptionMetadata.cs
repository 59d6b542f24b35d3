/*
 * Registers WebCheckbox as an extension of WebCheckboxBase. Register registers the base type
 * first, then fills this type's own static dictionary once and registers a WebCheckboxDescription
 * factory with it.
 */
namespace Synetors.Controls.Description
{
        public class WebCheckboxDescriptionMetadata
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
                    // The base entries are copied first so that the assignments below overwrite
                    // them. __qualifiedNameTS goes from String:CheckboxBase to String:Checkbox and
                    // __tagNameWC from igc-checkbox-base to igc-checkbox. Value, ChangeRef and the
                    // other base entries stay as copied, and Indeterminate is then added.
                    WebCheckboxBaseDescriptionMetadata.FillMetadata(metadata);
                    metadata["__qualifiedNameTS"] = "String:Checkbox";
                    metadata["__tagNameWC"] = "String:igc-checkbox";
                    metadata["__skipModuleRegisterWebComponents"] = "Boolean";
                    metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
                    metadata["Indeterminate"] = "Boolean";
            }
            
            public static void Register(Synetors.Controls.Description.TypeDescriptionContext context)
            {
                // Calling the base Register first also registers the base's event-argument types
                // with this context.
                WebCheckboxBaseDescriptionMetadata.Register(context);
                EnsureMetadata(context);
                context.RegisterDescriptionConstructor("WebCheckbox", (() => {
                    return new WebCheckboxDescription();
                }));
                context.Register("WebCheckbox", _metadata);
            }
        }
}
