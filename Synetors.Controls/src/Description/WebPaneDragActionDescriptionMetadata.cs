/*
 * Builds the type metadata for WebPaneDragAction and registers it with a TypeDescriptionContext.
 * Register calls EnsureMetadata first. EnsureMetadata fills a static dictionary the first time it
 * is used and marks that dictionary as seen on the context. Register then adds a factory for
 * WebPaneDragActionDescription and the dictionary, both under the name "WebPaneDragAction". No
 * other types are registered here, because this metadata names no properties of other description
 * types.
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Metadata class for the WebPaneDragActionDescription
    /// </summary>
    public class WebPaneDragActionDescriptionMetadata
    {
        /// <summary>
        /// Static, so every context receives this same dictionary instance once it is built.
        /// </summary>
        private static Dictionary<string, string> _metadata;
        private static void EnsureMetadata(Synetors.Controls.Description.TypeDescriptionContext context)
        {
            if (_metadata == null) {
                _metadata = new Dictionary<string, string>();
 			    FillMetadata(_metadata);
			}
            // After the first visit, Register still re-registers the constructor and the metadata
            // for this context. Only the marking step is skipped.
            if (context.HasMetadata(_metadata)) {
                return;
            }
            context.MarkSeen(_metadata);
        }


        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
			// This class writes no __skipSuffix entry, unlike the event-argument metadata classes
			// here.
			metadata["__qualifiedNameTS"] = "String:PaneDragAction";
			metadata["__skipModuleRegisterWebComponents"] = "Boolean";
			metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
			metadata["__marshalByValue"] = "Boolean";
        }

            
        /// <summary>
        /// Registers the metadata with the type description context
        /// </summary>
        /// <param name="context">The context</param>
        public static void Register(Synetors.Controls.Description.TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("WebPaneDragAction", () => new WebPaneDragActionDescription());
			context.Register("WebPaneDragAction", _metadata);
        }
    }
}
