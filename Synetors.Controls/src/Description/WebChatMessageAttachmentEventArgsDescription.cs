/*
 * Describes the event arguments that carry a chat message attachment and registers their metadata
 * under "WebChatMessageAttachmentEventArgs". The only property, Detail, holds a
 * WebChatMessageAttachmentDescription. Because the metadata lists Detail as an exported type,
 * EnsureMetadata also registers the attachment type with the same context.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Synetors;

namespace Synetors.Controls.Description
{
    [DontHide]
    [DontObfuscate]
    public class WebChatMessageAttachmentEventArgsDescription : Synetors.Controls.Description.Description
    {
        public virtual string Type { get { return "WebChatMessageAttachmentEventArgs"; } }
        public WebChatMessageAttachmentEventArgsDescription()
        {
        }

        /// <summary>
        /// Set only through Detail, which marks the property dirty on every assignment, including
        /// when the value is null or unchanged.
        /// </summary>
        private WebChatMessageAttachmentDescription _detail;
        [ClientName("detail")]
        public WebChatMessageAttachmentDescription Detail
        {
            get
            {
                return this._detail;
            }
            set
            {
                this._detail = (WebChatMessageAttachmentDescription)value;
                MarkDirty("Detail");
            }
        }

        [DontObfuscate]
        private static 
        bool __marshalByValue = true;
        [DontObfuscate]
        private static 
        string __marshalByValueAlias = "ChatMessageAttachmentEventArgs";
    }
    public class WebChatMessageAttachmentEventArgsDescriptionMetadata
    {
        private static Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();

                FillMetadata(_metadata);
            }

            // Returns early when the context already has this dictionary, which also skips
            // registering the attachment type again.
            if (context.HasMetadata(_metadata))
            {
                return;
            }

            // Because this dictionary is marked seen before the attachment type is registered, the
            // nested registration runs with this type already recorded in the context.
            context.MarkSeen(_metadata);

            WebChatMessageAttachmentDescriptionMetadata.Register(context);
        }

        internal static void FillMetadata(Dictionary<string,string> metadata)
        {
            metadata["__qualifiedNameTS"] = @"String:ChatMessageAttachmentEventArgs";
            metadata["__skipModuleRegisterWebComponents"] = @"Boolean";
            metadata["__importTypesWebComponents"] = @"String:igniteui-webcomponents";
            metadata["__marshalByValue"] = @"Boolean";
            // The ExportedType name here equals the key under which the attachment metadata
            // registers itself.
            metadata["Detail"] = @"ExportedType:WebChatMessageAttachment";
        }

        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);

            context.RegisterDescriptionConstructor("WebChatMessageAttachmentEventArgs", () => new WebChatMessageAttachmentEventArgsDescription());

            context.Register("WebChatMessageAttachmentEventArgs", _metadata);
        }
    }
}
