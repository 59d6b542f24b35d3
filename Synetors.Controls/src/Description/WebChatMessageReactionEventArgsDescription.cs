/*
 * Describes the event arguments for a message reaction and registers their metadata under
 * "WebChatMessageReactionEventArgs". Detail holds a WebChatMessageReactionDescription, so
 * registering this type pulls in the reaction metadata, which in turn registers the chat message
 * metadata. A single Register call here therefore covers three levels of types.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Synetors;

namespace Synetors.Controls.Description
{
    [DontHide]
    [DontObfuscate]
    public class WebChatMessageReactionEventArgsDescription : Synetors.Controls.Description.Description
    {
        public virtual string Type { get { return "WebChatMessageReactionEventArgs"; } }
        public WebChatMessageReactionEventArgsDescription()
        {
        }

        private WebChatMessageReactionDescription _detail;
        [ClientName("detail")]
        public WebChatMessageReactionDescription Detail
        {
            get
            {
                return this._detail;
            }
            set
            {
                this._detail = (WebChatMessageReactionDescription)value;
                MarkDirty("Detail");
            }
        }

        [DontObfuscate]
        private static 
        bool __marshalByValue = true;
        /// <summary>
        /// Equals the name after "String:" in this type's __qualifiedNameTS entry.
        /// </summary>
        [DontObfuscate]
        private static 
        string __marshalByValueAlias = "ChatMessageReactionEventArgs";
    }
    public class WebChatMessageReactionEventArgsDescriptionMetadata
    {
        private static Dictionary<string, string> _metadata;

        /// <summary>
        /// The static dictionary is built only once for the class, but the seen check runs against
        /// each context passed in, so a new context still receives the dependent reaction
        /// registration.
        /// </summary>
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

            // Recorded before the reaction type is registered, so the chain from reaction args to
            // reaction to message runs with this entry already in the context.
            context.MarkSeen(_metadata);

            WebChatMessageReactionDescriptionMetadata.Register(context);
        }

        internal static void FillMetadata(Dictionary<string,string> metadata)
        {
            metadata["__qualifiedNameTS"] = @"String:ChatMessageReactionEventArgs";
            metadata["__skipModuleRegisterWebComponents"] = @"Boolean";
            metadata["__importTypesWebComponents"] = @"String:igniteui-webcomponents";
            metadata["__marshalByValue"] = @"Boolean";
            metadata["Detail"] = @"ExportedType:WebChatMessageReaction";
        }

        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);

            context.RegisterDescriptionConstructor("WebChatMessageReactionEventArgs", () => new WebChatMessageReactionEventArgsDescription());

            // Uses the same key as Type and the constructor factory above.
            context.Register("WebChatMessageReactionEventArgs", _metadata);
        }
    }
}
