/*
 * Describes the event arguments for a chat message and registers their metadata under
 * "WebChatMessageEventArgs". Its Detail property holds a WebChatMessageDescription. Because the
 * metadata lists Detail as ExportedType:WebChatMessage, EnsureMetadata also calls
 * WebChatMessageDescriptionMetadata.Register with the same context, but only when this dictionary
 * is not yet present there.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Synetors;

namespace Synetors.Controls.Description
{
    [DontHide]
    [DontObfuscate]
    public class WebChatMessageEventArgsDescription : Synetors.Controls.Description.Description
    {
        public virtual string Type { get { return "WebChatMessageEventArgs"; } }
        public WebChatMessageEventArgsDescription()
        {
        }

        private WebChatMessageDescription _detail;
        [ClientName("detail")]
        public WebChatMessageDescription Detail
        {
            get
            {
                return this._detail;
            }
            set
            {
                this._detail = (WebChatMessageDescription)value;
                MarkDirty("Detail");
            }
        }

        [DontObfuscate]
        private static 
        bool __marshalByValue = true;
        /// <summary>
        /// Equals the name after "String:" in the __qualifiedNameTS metadata entry.
        /// </summary>
        [DontObfuscate]
        private static 
        string __marshalByValueAlias = "ChatMessageEventArgs";
    }
    public class WebChatMessageEventArgsDescriptionMetadata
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

            // Runs only after this dictionary has just been marked seen, so a context that already
            // has it does not register the message type again from here.
            WebChatMessageDescriptionMetadata.Register(context);
        }

        internal static void FillMetadata(Dictionary<string,string> metadata)
        {
            metadata["__qualifiedNameTS"] = @"String:ChatMessageEventArgs";
            metadata["__skipModuleRegisterWebComponents"] = @"Boolean";
            metadata["__importTypesWebComponents"] = @"String:igniteui-webcomponents";
            metadata["__marshalByValue"] = @"Boolean";
            metadata["Detail"] = @"ExportedType:WebChatMessage";
        }

        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);

            // The factory returns a new, empty description on each call; Detail stays null until
            // it is set.
            context.RegisterDescriptionConstructor("WebChatMessageEventArgs", () => new WebChatMessageEventArgsDescription());

            context.Register("WebChatMessageEventArgs", _metadata);
        }
    }
}
