/*
 * Registers WebPaneDragStartEventArgs with a TypeDescriptionContext. A static dictionary, filled
 * once, maps Detail to the exported drag-start detail type and holds the double-underscore
 * settings. Register passes a constructor for WebPaneDragStartEventArgsDescription and the
 * dictionary to the context. The first visit from a context also registers the detail type, which
 * brings in WebDockManagerPane and WebContentPane as well.
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Metadata class for the WebPaneDragStartEventArgsDescription
    /// </summary>
    public class WebPaneDragStartEventArgsDescriptionMetadata
    {
        private static Dictionary<string, string> _metadata;
        private static void EnsureMetadata(Synetors.Controls.Description.TypeDescriptionContext context)
        {
            if (_metadata == null) {
                // This is built only while the field is null, so every later context reuses the
                // same filled dictionary.
                _metadata = new Dictionary<string, string>();
 			    FillMetadata(_metadata);
			}
            if (context.HasMetadata(_metadata)) {
                return;
            }
            // Marking comes before the detail is registered, so a registration loop back to this
            // type stops at the HasMetadata check.
            context.MarkSeen(_metadata);
            WebPaneDragStartEventArgsDetailDescriptionMetadata.Register(context);

        }


        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
			metadata["__qualifiedNameTS"] = "String:PaneDragStartEventArgs";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
			metadata["__marshalByValue"] = "Boolean";
			metadata["__skipSuffix"] = "Boolean";
			// This string matches the name WebPaneDragStartEventArgsDetailDescriptionMetadata
			// registers under.
			metadata["Detail"] = "ExportedType:WebPaneDragStartEventArgsDetail";
        }

            
        /// <summary>
        /// Registers the metadata with the type description context
        /// </summary>
        /// <param name="context">The context</param>
        public static void Register(Synetors.Controls.Description.TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("WebPaneDragStartEventArgs", () => new WebPaneDragStartEventArgsDescription());
			context.Register("WebPaneDragStartEventArgs", _metadata);
        }
    }
}
