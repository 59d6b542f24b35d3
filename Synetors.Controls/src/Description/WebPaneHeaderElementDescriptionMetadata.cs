/*
 * Registers WebPaneHeaderElement with a TypeDescriptionContext. A static dictionary, filled once,
 * describes DragService as an exported WebDragService and holds the double-underscore settings.
 * Register passes a constructor for WebPaneHeaderElementDescription and that dictionary to the
 * context. A context's first visit also registers WebDragService metadata.
 * WebPaneHeaderElementDescriptionModule.Register calls straight into this Register.
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Metadata class for the WebPaneHeaderElementDescription
    /// </summary>
    public class WebPaneHeaderElementDescriptionMetadata
    {
        private static Dictionary<string, string> _metadata;
        private static void EnsureMetadata(Synetors.Controls.Description.TypeDescriptionContext context)
        {
            if (_metadata == null) {
                // This is created only while the field is null, so every context gets the same
                // filled instance.
                _metadata = new Dictionary<string, string>();
 			    FillMetadata(_metadata);
			}
            if (context.HasMetadata(_metadata)) {
                return;
            }
            // The mark is set before WebDragService is registered, so a registration loop back to
            // this type ends at the HasMetadata check.
            context.MarkSeen(_metadata);
            WebDragServiceDescriptionMetadata.Register(context);

        }


        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
			metadata["__qualifiedNameTS"] = "String:PaneHeaderElement";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
			metadata["__marshalByValue"] = "Boolean";
			metadata["__skipSuffix"] = "Boolean";
			// The name in this tag is the one registered by WebDragServiceDescriptionMetadata in
			// EnsureMetadata above.
			metadata["DragService"] = "ExportedType:WebDragService";
        }

            
        /// <summary>
        /// Registers the metadata with the type description context
        /// </summary>
        /// <param name="context">The context</param>
        public static void Register(Synetors.Controls.Description.TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("WebPaneHeaderElement", () => new WebPaneHeaderElementDescription());
			context.Register("WebPaneHeaderElement", _metadata);
        }
    }
}
