/*
 * Registers the pane-header connection detail type with a TypeDescriptionContext. The static
 * dictionary is filled once and describes Pane as an exported WebContentPane and Element as an
 * exported WebPaneHeaderElement, along with the double-underscore settings. Register adds a
 * constructor for WebPaneHeaderConnectionEventArgsDetailDescription and the dictionary under
 * "WebPaneHeaderConnectionEventArgsDetail". On a context's first visit, EnsureMetadata registers
 * both property types, so every type named in the dictionary gets registered.
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Metadata class for the WebPaneHeaderConnectionEventArgsDetailDescription
    /// </summary>
    public class WebPaneHeaderConnectionEventArgsDetailDescriptionMetadata
    {
        private static Dictionary<string, string> _metadata;
        private static void EnsureMetadata(Synetors.Controls.Description.TypeDescriptionContext context)
        {
            if (_metadata == null) {
                // This is built once, while the field is still null. Every later call reuses the
                // same dictionary.
                _metadata = new Dictionary<string, string>();
 			    FillMetadata(_metadata);
			}
            if (context.HasMetadata(_metadata)) {
                return;
            }
            // Marking before the two dependencies are registered means a registration chain that
            // returns here stops at the check above.
            context.MarkSeen(_metadata);
            WebContentPaneDescriptionMetadata.Register(context);
            // Registering the header element also registers WebDragService, through
            // WebPaneHeaderElementDescriptionMetadata.
            WebPaneHeaderElementDescriptionMetadata.Register(context);

        }


        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
			metadata["__qualifiedNameTS"] = "String:PaneHeaderConnectionEventArgsDetail";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
			metadata["__marshalByValue"] = "Boolean";
			metadata["__skipSuffix"] = "Boolean";
			metadata["Pane"] = "ExportedType:WebContentPane";
			metadata["Element"] = "ExportedType:WebPaneHeaderElement";
        }

            
        /// <summary>
        /// Registers the metadata with the type description context
        /// </summary>
        /// <param name="context">The context</param>
        public static void Register(Synetors.Controls.Description.TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("WebPaneHeaderConnectionEventArgsDetail", () => new WebPaneHeaderConnectionEventArgsDetailDescription());
			context.Register("WebPaneHeaderConnectionEventArgsDetail", _metadata);
        }
    }
}
