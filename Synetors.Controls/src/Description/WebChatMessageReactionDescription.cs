/*
 * Describes a reaction on a chat message, pairing the message it targets with a reaction string,
 * and registers its metadata under "WebChatMessageReaction". Message refers to another exported
 * type, so EnsureMetadata registers the chat message metadata with the same context after marking
 * this type seen. Both setters pass their property name to MarkDirty.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Synetors;

namespace Synetors.Controls.Description
{
    [DontHide]
    [DontObfuscate]
    public class WebChatMessageReactionDescription : Synetors.Controls.Description.Description
    {
        public virtual string Type { get { return "WebChatMessageReaction"; } }
        public WebChatMessageReactionDescription()
        {
        }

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

        /// <summary>
        /// Stored as a plain string; the setter does not check the content, so empty or null
        /// reactions are kept as given.
        /// </summary>
        private string _reaction;
        [ClientName("reaction")]
        public string Reaction
        {
            get
            {
                return this._reaction;
            }
            set
            {
                this._reaction = (string)value;
                MarkDirty("Reaction");
            }
        }

        [DontObfuscate]
        private static 
        bool __marshalByValue = true;
        [DontObfuscate]
        private static 
        string __marshalByValueAlias = "ChatMessageReaction";
    }
    public class WebChatMessageReactionDescriptionMetadata
    {
        private static Dictionary<string, string> _metadata;

        /// <summary>
        /// Fills the shared dictionary on first use, then stops if the context already has it;
        /// otherwise it marks the dictionary seen and registers the message type this one depends
        /// on.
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

            context.MarkSeen(_metadata);

            WebChatMessageDescriptionMetadata.Register(context);
        }

        internal static void FillMetadata(Dictionary<string,string> metadata)
        {
            metadata["__qualifiedNameTS"] = @"String:ChatMessageReaction";
            metadata["__skipModuleRegisterWebComponents"] = @"Boolean";
            metadata["__importTypesWebComponents"] = @"String:igniteui-webcomponents";
            metadata["__isPlainObject"] = @"Boolean";
            metadata["__marshalByValue"] = @"Boolean";
            // This ExportedType entry is the dependency that EnsureMetadata registers through
            // WebChatMessageDescriptionMetadata.
            metadata["Message"] = @"ExportedType:WebChatMessage";
            metadata["Reaction"] = @"String";
        }

        public static void Register(TypeDescriptionContext context)
        {
            // EnsureMetadata must run first because it creates _metadata, which would otherwise
            // still be null when passed to context.Register.
            EnsureMetadata(context);

            context.RegisterDescriptionConstructor("WebChatMessageReaction", () => new WebChatMessageReactionDescription());

            context.Register("WebChatMessageReaction", _metadata);
        }
    }
}
