/*
 * Registers WebPaneDragEndEventArgs with a TypeDescriptionContext. FillMetadata runs once into a
 * static dictionary that maps Detail and the double-underscore settings to type tags. Register
 * then gives the context a constructor for WebPaneDragEndEventArgsDescription along with that
 * dictionary. The first time a context sees the dictionary, EnsureMetadata also registers the
 * detail type, so one Register call also brings in the detail metadata and, through it,
 * WebDockManagerPane.
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Metadata class for the WebPaneDragEndEventArgsDescription
    /// </summary>
    public class WebPaneDragEndEventArgsDescriptionMetadata
    {
        private static Dictionary<string, string> _metadata;
        private static void EnsureMetadata(Synetors.Controls.Description.TypeDescriptionContext context)
        {
            if (_metadata == null) {
                // This is null only before the first call from any context. Later calls reuse the
                // filled dictionary.
                _metadata = new Dictionary<string, string>();
 			    FillMetadata(_metadata);
			}
            if (context.HasMetadata(_metadata)) {
                return;
            }
            // The mark is set before the detail type is registered. If registration leads back
            // here, it stops at the check above, provided HasMetadata answers true for a
            // dictionary passed to MarkSeen.
            context.MarkSeen(_metadata);
            WebPaneDragEndEventArgsDetailDescriptionMetadata.Register(context);

        }


        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
			metadata["__qualifiedNameTS"] = "String:PaneDragEndEventArgs";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
			metadata["__marshalByValue"] = "Boolean";
			metadata["__skipSuffix"] = "Boolean";
			// WebPaneDragEndEventArgsDetail is the name that
			// WebPaneDragEndEventArgsDetailDescriptionMetadata registers under. EnsureMetadata
			// registers that type just above.
			metadata["Detail"] = "ExportedType:WebPaneDragEndEventArgsDetail";
        }

            
        /// <summary>
        /// Registers the metadata with the type description context
        /// </summary>
        /// <param name="context">The context</param>
        public static void Register(Synetors.Controls.Description.TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("WebPaneDragEndEventArgs", () => new WebPaneDragEndEventArgsDescription());
			context.Register("WebPaneDragEndEventArgs", _metadata);
        }
    }
}
