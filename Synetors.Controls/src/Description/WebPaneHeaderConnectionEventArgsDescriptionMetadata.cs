/*
 * Registers WebPaneHeaderConnectionEventArgs with a TypeDescriptionContext. A static dictionary,
 * filled once, maps Detail to the exported connection detail type and holds the double-underscore
 * settings. Register passes a constructor for WebPaneHeaderConnectionEventArgsDescription and that
 * dictionary to the context. A context's first visit also registers the detail type. That in turn
 * registers WebContentPane and WebPaneHeaderElement, and WebPaneHeaderElement then registers
 * WebDragService.
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Metadata class for the WebPaneHeaderConnectionEventArgsDescription
    /// </summary>
    public class WebPaneHeaderConnectionEventArgsDescriptionMetadata
    {
        private static Dictionary<string, string> _metadata;
        private static void EnsureMetadata(Synetors.Controls.Description.TypeDescriptionContext context)
        {
            if (_metadata == null) {
                // This is created only while the field is null, so FillMetadata runs once for all
                // contexts.
                _metadata = new Dictionary<string, string>();
 			    FillMetadata(_metadata);
			}
            if (context.HasMetadata(_metadata)) {
                return;
            }
            // The mark is set before the detail is registered, so a loop back to this type ends at
            // the HasMetadata check.
            context.MarkSeen(_metadata);
            WebPaneHeaderConnectionEventArgsDetailDescriptionMetadata.Register(context);

        }


        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
			metadata["__qualifiedNameTS"] = "String:PaneHeaderConnectionEventArgs";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
			metadata["__marshalByValue"] = "Boolean";
			metadata["__skipSuffix"] = "Boolean";
			// This string matches the name
			// WebPaneHeaderConnectionEventArgsDetailDescriptionMetadata uses in its Register.
			metadata["Detail"] = "ExportedType:WebPaneHeaderConnectionEventArgsDetail";
        }

            
        /// <summary>
        /// Registers the metadata with the type description context
        /// </summary>
        /// <param name="context">The context</param>
        public static void Register(Synetors.Controls.Description.TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("WebPaneHeaderConnectionEventArgs", () => new WebPaneHeaderConnectionEventArgsDescription());
			context.Register("WebPaneHeaderConnectionEventArgs", _metadata);
        }
    }
}
