/*
 * Registers WebPaneDragOverEventArgs with a TypeDescriptionContext. A static dictionary, filled
 * once, maps Detail to the exported detail type and holds the double-underscore settings. Register
 * passes that dictionary and a constructor for WebPaneDragOverEventArgsDescription to the context.
 * The first visit from a context also registers the drag-over detail type, which in turn registers
 * WebDockManagerPane and WebPaneDragAction.
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Metadata class for the WebPaneDragOverEventArgsDescription
    /// </summary>
    public class WebPaneDragOverEventArgsDescriptionMetadata
    {
        private static Dictionary<string, string> _metadata;
        private static void EnsureMetadata(Synetors.Controls.Description.TypeDescriptionContext context)
        {
            if (_metadata == null) {
                // This is built only when the field is still null, so FillMetadata runs once no
                // matter how many contexts call in.
                _metadata = new Dictionary<string, string>();
 			    FillMetadata(_metadata);
			}
            if (context.HasMetadata(_metadata)) {
                return;
            }
            // Marking happens before the detail is registered, so a registration path that loops
            // back here ends at the HasMetadata check.
            context.MarkSeen(_metadata);
            WebPaneDragOverEventArgsDetailDescriptionMetadata.Register(context);

        }


        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
			metadata["__qualifiedNameTS"] = "String:PaneDragOverEventArgs";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
			metadata["__marshalByValue"] = "Boolean";
			metadata["__skipSuffix"] = "Boolean";
			// This string matches the name WebPaneDragOverEventArgsDetailDescriptionMetadata uses
			// in its own Register.
			metadata["Detail"] = "ExportedType:WebPaneDragOverEventArgsDetail";
        }

            
        /// <summary>
        /// Registers the metadata with the type description context
        /// </summary>
        /// <param name="context">The context</param>
        public static void Register(Synetors.Controls.Description.TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("WebPaneDragOverEventArgs", () => new WebPaneDragOverEventArgsDescription());
			context.Register("WebPaneDragOverEventArgs", _metadata);
        }
    }
}
