/*
 * Describes WebButton by copying the WebButtonBase entries and layering its own on top, then
 * registers the table together with a factory for WebButtonDescription. Register files the base
 * type first, so the inherited event-args metadata is also in the context.
 */
using System;
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Class used to gather description info for WebButton.
    /// </summary>
    public class WebButtonDescriptionMetadata
    {
        private static Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();

                FillMetadata(_metadata);
            }

            if (context.HasMetadata(_metadata))
                return;

            // No dependencies are registered here; VoidEventArgs, used by the inherited event
            // entries, comes in through the base Register call.
            context.MarkSeen(_metadata);
        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            // Base entries go in first so the lines below win on shared keys: __qualifiedNameTS
            // ends up as "String:Button" instead of "String:ButtonBase".
            WebButtonBaseDescriptionMetadata.FillMetadata(metadata);

            metadata["__qualifiedNameTS"] = "String:Button";
            metadata["__tagNameWC"] = "String:igc-button";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
            metadata["Variant"] = "ExportedType:string:ButtonVariant";
            metadata["Variant@stringUnion"] = "WebComponents;React";
            metadata["Variant@names"] = "Contained;Flat;Outlined;Fab";
        }

        /// <summary>
        /// Registers the description metadata with the given context.
        /// </summary>
        /// <param name="context">The context to register with.</param>
        public static void Register(TypeDescriptionContext context)
        {
            WebButtonBaseDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("WebButton", () => new WebButtonDescription());
            context.Register("WebButton", _metadata);
        }
    }
}
