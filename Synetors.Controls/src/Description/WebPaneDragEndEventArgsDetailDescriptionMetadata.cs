/*
 * Registers the drag-end detail type with a TypeDescriptionContext. The static dictionary is
 * filled once and describes SourcePane as an exported WebDockManagerPane and Panes as a collection
 * of WebContentPane. Register adds a constructor for WebPaneDragEndEventArgsDetailDescription and
 * the dictionary under "WebPaneDragEndEventArgsDetail". On a context's first visit, EnsureMetadata
 * also registers WebDockManagerPane metadata.
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Metadata class for the WebPaneDragEndEventArgsDetailDescription
    /// </summary>
    public class WebPaneDragEndEventArgsDetailDescriptionMetadata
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
            // Marking comes before the dependency is registered, so a chain of registrations that
            // comes back here returns early.
            context.MarkSeen(_metadata);
            // Only the SourcePane type is registered here. This class does not register
            // WebContentPane, even though the Panes entry names it.
            WebDockManagerPaneDescriptionMetadata.Register(context);

        }


        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
			metadata["__qualifiedNameTS"] = "String:PaneDragEndEventArgsDetail";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
			metadata["__marshalByValue"] = "Boolean";
			metadata["__skipSuffix"] = "Boolean";
			metadata["SourcePane"] = "ExportedType:WebDockManagerPane";
			// Unlike the ExportedType entries, this tag has four colon-separated fields. Each one
			// is a name that appears in this code.
			metadata["Panes"] = "Collection:WebContentPane:ContentPaneCollection:WebContentPane";
        }

            
        /// <summary>
        /// Registers the metadata with the type description context
        /// </summary>
        /// <param name="context">The context</param>
        public static void Register(Synetors.Controls.Description.TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("WebPaneDragEndEventArgsDetail", () => new WebPaneDragEndEventArgsDetailDescription());
			context.Register("WebPaneDragEndEventArgsDetail", _metadata);
        }
    }
}
