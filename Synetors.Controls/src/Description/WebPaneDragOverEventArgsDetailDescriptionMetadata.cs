/*
 * Registers the drag-over detail type with a TypeDescriptionContext. The static dictionary is
 * filled once and lists SourcePane, Panes, Action and IsValid with their type tags, alongside the
 * double-underscore settings. Register adds a constructor for
 * WebPaneDragOverEventArgsDetailDescription and the dictionary under
 * "WebPaneDragOverEventArgsDetail". On a context's first visit, EnsureMetadata also registers the
 * metadata for the SourcePane and Action types.
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Metadata class for the WebPaneDragOverEventArgsDetailDescription
    /// </summary>
    public class WebPaneDragOverEventArgsDetailDescriptionMetadata
    {
        private static Dictionary<string, string> _metadata;
        private static void EnsureMetadata(Synetors.Controls.Description.TypeDescriptionContext context)
        {
            if (_metadata == null) {
                _metadata = new Dictionary<string, string>();
 			    FillMetadata(_metadata);
			}
            if (context.HasMetadata(_metadata)) {
                return;
            }
            // Marking before the two dependencies are registered means a chain that leads back
            // here returns at the check above.
            context.MarkSeen(_metadata);
            // WebDockManagerPane is registered first and WebPaneDragAction second. WebContentPane,
            // named by Panes, is not registered by this class.
            WebDockManagerPaneDescriptionMetadata.Register(context);
            WebPaneDragActionDescriptionMetadata.Register(context);

        }


        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
			metadata["__qualifiedNameTS"] = "String:PaneDragOverEventArgsDetail";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
			metadata["__marshalByValue"] = "Boolean";
			metadata["__skipSuffix"] = "Boolean";
			metadata["SourcePane"] = "ExportedType:WebDockManagerPane";
			metadata["Panes"] = "Collection:WebContentPane:ContentPaneCollection:WebContentPane";
			metadata["Action"] = "ExportedType:WebPaneDragAction";
			// A plain Boolean tag. Properties that hold descriptions use ExportedType tags
			// instead.
			metadata["IsValid"] = "Boolean";
        }

            
        /// <summary>
        /// Registers the metadata with the type description context
        /// </summary>
        /// <param name="context">The context</param>
        public static void Register(Synetors.Controls.Description.TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("WebPaneDragOverEventArgsDetail", () => new WebPaneDragOverEventArgsDetailDescription());
			context.Register("WebPaneDragOverEventArgsDetail", _metadata);
        }
    }
}
