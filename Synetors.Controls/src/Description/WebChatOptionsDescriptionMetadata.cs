/*
 * Holds the metadata for the chat options object, registered under "WebChatOptions" with a
 * WebChatOptionsDescription factory. FillMetadata lists the option properties and their type
 * descriptors, including a string array, a number and an exported string-union type for the
 * suggestion position. Because Renderers refers to WebChatRenderers, EnsureMetadata registers the
 * renderers metadata once this dictionary has been marked seen in the context.
 */
using System;
using System.Collections.Generic;
using Synetors;
using Synetors.Controls;
using Synetors.Controls.Description;
using Synetors.Controls.Charts;
using Synetors.Controls.Query;
using Synetors.Controls.Charts.Primitives;


namespace Synetors.Controls.Description
{
    public class WebChatOptionsDescriptionMetadata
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
            {
                return;
            }

            context.MarkSeen(_metadata);

            // Needed because the Renderers entry below names WebChatRenderers as an exported type.
            WebChatRenderersDescriptionMetadata.Register(context);
        }

        internal static void FillMetadata(Dictionary<string,string> metadata)
        {
            metadata["__qualifiedNameTS"] = @"String:ChatOptions";
            metadata["__skipModuleRegisterWebComponents"] = @"Boolean";
            metadata["__importTypesWebComponents"] = @"String:igniteui-webcomponents";
            metadata["__isPlainObject"] = @"Boolean";
            metadata["CurrentUserId"] = @"String";
            metadata["DisableAutoScroll"] = @"Boolean";
            metadata["DisableInputAttachments"] = @"Boolean";
            metadata["IsTyping"] = @"Boolean";
            metadata["AcceptedFiles"] = @"String";
            metadata["HeaderText"] = @"String";
            metadata["InputPlaceholder"] = @"String";
            metadata["Suggestions"] = @"Array:string";
            metadata["SuggestionsPosition"] = @"ExportedType:string:ChatSuggestionsPosition";
            // The keys with an @ suffix add details about SuggestionsPosition rather than naming
            // separate properties; both lists are separated by semicolons.
            metadata["SuggestionsPosition@stringUnion"] = @"WebComponents;React";
            metadata["SuggestionsPosition@names"] = @"BelowInput;BelowMessages";
            metadata["StopTypingDelay"] = @"Number:double";
            metadata["AdoptRootStyles"] = @"Boolean";
            metadata["Renderers"] = @"ExportedType:WebChatRenderers";
        }

        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);

            // Each call of the factory creates a new WebChatOptionsDescription for the key
            // "WebChatOptions", which is the same key used in the registration below.
            context.RegisterDescriptionConstructor("WebChatOptions", () => new WebChatOptionsDescription());

            context.Register("WebChatOptions", _metadata);
        }
    }
}
