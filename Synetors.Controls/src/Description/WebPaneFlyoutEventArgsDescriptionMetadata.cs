/*
 * Registers WebPaneFlyoutEventArgs with a TypeDescriptionContext. A static dictionary, filled
 * once, maps Detail to the exported flyout detail type and holds the double-underscore settings.
 * Register passes a constructor for WebPaneFlyoutEventArgsDescription and that dictionary to the
 * context. A context's first visit also registers the flyout detail type, which in turn registers
 * WebContentPane.
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Metadata class for the WebPaneFlyoutEventArgsDescription
    /// </summary>
    public class WebPaneFlyoutEventArgsDescriptionMetadata
    {
        private static Dictionary<string, string> _metadata;
        private static void EnsureMetadata(Synetors.Controls.Description.TypeDescriptionContext context)
        {
            if (_metadata == null) {
                // This is created only while the field is null, so all contexts share one filled
                // dictionary.
                _metadata = new Dictionary<string, string>();
 			    FillMetadata(_metadata);
			}
            if (context.HasMetadata(_metadata)) {
                return;
            }
            // The mark is set before the detail is registered, so a loop back to this type stops
            // at the HasMetadata check.
            context.MarkSeen(_metadata);
            WebPaneFlyoutEventArgsDetailDescriptionMetadata.Register(context);

        }


        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
			metadata["__qualifiedNameTS"] = "String:PaneFlyoutEventArgs";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
			metadata["__marshalByValue"] = "Boolean";
			metadata["__skipSuffix"] = "Boolean";
			// This string matches the name WebPaneFlyoutEventArgsDetailDescriptionMetadata
			// registers under.
			metadata["Detail"] = "ExportedType:WebPaneFlyoutEventArgsDetail";
        }

            
        /// <summary>
        /// Registers the metadata with the type description context
        /// </summary>
        /// <param name="context">The context</param>
        public static void Register(Synetors.Controls.Description.TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("WebPaneFlyoutEventArgs", () => new WebPaneFlyoutEventArgsDescription());
			context.Register("WebPaneFlyoutEventArgs", _metadata);
        }
    }
}
