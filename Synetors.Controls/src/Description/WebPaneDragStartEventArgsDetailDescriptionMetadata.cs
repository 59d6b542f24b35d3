/*
 * Registers the drag-start detail type with a TypeDescriptionContext. The static dictionary is
 * filled once and describes SourcePane as an exported WebDockManagerPane and Panes as a collection
 * of WebContentPane. Register adds a constructor for WebPaneDragStartEventArgsDetailDescription
 * and the dictionary under "WebPaneDragStartEventArgsDetail". On a context's first visit,
 * EnsureMetadata registers both pane types, so each type named in the dictionary is registered by
 * this class.
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Metadata class for the WebPaneDragStartEventArgsDetailDescription
    /// </summary>
    public class WebPaneDragStartEventArgsDetailDescriptionMetadata
    {
        private static Dictionary<string, string> _metadata;
        private static void EnsureMetadata(Synetors.Controls.Description.TypeDescriptionContext context)
        {
            // Null only until the first call. Afterwards, FillMetadata is not run again.
            if (_metadata == null) {
                _metadata = new Dictionary<string, string>();
 			    FillMetadata(_metadata);
			}
            if (context.HasMetadata(_metadata)) {
                return;
            }
            // The context is marked before the pane types are registered, so a registration chain
            // that comes back here returns early.
            context.MarkSeen(_metadata);
            // The SourcePane type and WebContentPane, used by Panes, are registered here.
            WebDockManagerPaneDescriptionMetadata.Register(context);
            WebContentPaneDescriptionMetadata.Register(context);

        }


        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
			metadata["__qualifiedNameTS"] = "String:PaneDragStartEventArgsDetail";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
			metadata["__marshalByValue"] = "Boolean";
			metadata["__skipSuffix"] = "Boolean";
			metadata["SourcePane"] = "ExportedType:WebDockManagerPane";
			// The first name in this tag is the same one registered just above by
			// WebContentPaneDescriptionMetadata.
			metadata["Panes"] = "Collection:WebContentPane:ContentPaneCollection:WebContentPane";
        }

            
        /// <summary>
        /// Registers the metadata with the type description context
        /// </summary>
        /// <param name="context">The context</param>
        public static void Register(Synetors.Controls.Description.TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("WebPaneDragStartEventArgsDetail", () => new WebPaneDragStartEventArgsDetailDescription());
			context.Register("WebPaneDragStartEventArgsDetail", _metadata);
        }
    }
}
