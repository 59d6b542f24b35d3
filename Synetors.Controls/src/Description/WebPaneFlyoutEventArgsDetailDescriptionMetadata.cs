/*
 * Registers the flyout detail type with a TypeDescriptionContext. The static dictionary is filled
 * once and describes Pane as an exported WebContentPane and IsOpen as Boolean, along with the
 * double-underscore settings. Register adds a constructor for
 * WebPaneFlyoutEventArgsDetailDescription and the dictionary under "WebPaneFlyoutEventArgsDetail".
 * On a context's first visit, EnsureMetadata also registers WebContentPane metadata.
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Metadata class for the WebPaneFlyoutEventArgsDetailDescription
    /// </summary>
    public class WebPaneFlyoutEventArgsDetailDescriptionMetadata
    {
        private static Dictionary<string, string> _metadata;
        private static void EnsureMetadata(Synetors.Controls.Description.TypeDescriptionContext context)
        {
            if (_metadata == null) {
                // This is built only once, while the field is still null. Later contexts reuse it.
                _metadata = new Dictionary<string, string>();
 			    FillMetadata(_metadata);
			}
            if (context.HasMetadata(_metadata)) {
                return;
            }
            // Marking before WebContentPane is registered means a registration chain that comes
            // back here returns early.
            context.MarkSeen(_metadata);
            WebContentPaneDescriptionMetadata.Register(context);

        }


        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
			metadata["__qualifiedNameTS"] = "String:PaneFlyoutEventArgsDetail";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
			metadata["__marshalByValue"] = "Boolean";
			metadata["__skipSuffix"] = "Boolean";
			// The name in this tag is the one WebContentPaneDescriptionMetadata registers, which
			// happens in EnsureMetadata above.
			metadata["Pane"] = "ExportedType:WebContentPane";
			metadata["IsOpen"] = "Boolean";
        }

            
        /// <summary>
        /// Registers the metadata with the type description context
        /// </summary>
        /// <param name="context">The context</param>
        public static void Register(Synetors.Controls.Description.TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("WebPaneFlyoutEventArgsDetail", () => new WebPaneFlyoutEventArgsDetailDescription());
			context.Register("WebPaneFlyoutEventArgsDetail", _metadata);
        }
    }
}
