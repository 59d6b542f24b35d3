/*
 * Describes the context passed when a chat message is rendered; it holds only the message and
 * registers its metadata under "WebChatMessageRenderContext". EnsureMetadata registers the chat
 * message type as a dependency after marking this dictionary seen. Unlike the event-args and
 * reaction descriptions, this class declares no __marshalByValue fields, and its metadata has no
 * __marshalByValue entry.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Synetors;

namespace Synetors.Controls.Description
{
    [DontHide]
    [DontObfuscate]
    public class WebChatMessageRenderContextDescription : Synetors.Controls.Description.Description
    {
        public virtual string Type { get { return "WebChatMessageRenderContext"; } }
        public WebChatMessageRenderContextDescription()
        {
        }

        /// <summary>
        /// Message is the only stored field; assigning it, even to null, marks "Message" dirty.
        /// </summary>
        private WebChatMessageDescription _message;
        [ClientName("message")]
        public WebChatMessageDescription Message
        {
            get
            {
                return this._message;
            }
            set
            {
                this._message = (WebChatMessageDescription)value;
                MarkDirty("Message");
            }
        }
    }
    public class WebChatMessageRenderContextDescriptionMetadata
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

            // Registers the type named by the Message metadata entry.
            WebChatMessageDescriptionMetadata.Register(context);
        }

        internal static void FillMetadata(Dictionary<string,string> metadata)
        {
            metadata["__qualifiedNameTS"] = @"String:ChatMessageRenderContext";
            metadata["__skipModuleRegisterWebComponents"] = @"Boolean";
            metadata["__importTypesWebComponents"] = @"String:igniteui-webcomponents";
            metadata["__isPlainObject"] = @"Boolean";
            metadata["Message"] = @"ExportedType:WebChatMessage";
        }

        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);

            context.RegisterDescriptionConstructor("WebChatMessageRenderContext", () => new WebChatMessageRenderContextDescription());

            // The dictionary passed here is the shared static instance, so every context registers
            // the same object under this key.
            context.Register("WebChatMessageRenderContext", _metadata);
        }
    }
}
